// Stand-in for the Unity engine: physics 2D, camera and touch, sprites, sound and the UI.
// Host calls: Screen.width and Screen.height set the screen; Screen.Labels holds the labels that
// the last frame drew.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    /// <summary>
    /// A circle centred on its object.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Hits the smallest collider that holds the origin; the direction is not followed.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = Engine.Active<CircleCollider2D>()
                .Where(c => c.enabled && Vector2.Distance(c.transform.position, origin) <= c.radius)
                .OrderBy(c => c.radius).FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = origin };
        }
    }

    /// <summary>
    /// An orthographic camera over the Screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Returns the first camera on any active object, with no MainCamera tag check, unlike
        /// Unity's Camera.main.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var c = transform.position;
            return new Vector3((point.x - c.x) * PixelsPerUnit + Screen.width / 2f, (point.y - c.y) * PixelsPerUnit + Screen.height / 2f, point.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var c = transform.position;
            var origin = new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static List<string> Labels = new List<string>();
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AnimationClip : Object
    {
        public float length;

        public AnimationClip(float length)
        {
            this.length = length;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    /// <summary>
    /// While it plays, its time runs with the frames; it stops at the clip's end.
    /// </summary>
    public class AudioSource : Behaviour
    {
        AudioClip playing;
        public float time;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public AudioClip clip
        {
            get { return playing; }
            set { playing = value; time = 0; }
        }

        public void Play()
        {
            isPlaying = playing != null;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        internal void Advance(float seconds)
        {
            if (isPlaying && (time += seconds) >= playing.length)
            {
                Stop();
            }
        }
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            // Only records the text for the host; position and style are ignored, where Unity
            // draws the label on screen.
            Screen.Labels.Add(text);
        }
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor
    {
        UpperLeft
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Set directly, with no clamping to maxValue and no change event, unlike Unity's Slider.
        /// </summary>
        public float value;
        public float maxValue = 1;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Keeps the value of each exposed parameter.
    /// </summary>
    public class AudioMixer : Object
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true returned; Unity's AudioMixer.SetFloat returns false for
            // a parameter the mixer does not expose.
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Named in the scripts' using lines; they call nothing of it.
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Events
{
    // Named in the scripts' using lines; they call nothing of it.
    public class UnityEvent
    {
    }
}
