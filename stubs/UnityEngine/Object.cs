// Stand-in for the Unity engine: objects, game objects, components and transforms.
// Host calls: new Sprite(name), new AudioClip(name, length), new AnimationClip(length); the
// frame, the scene and prefabs are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] int instanceId;
        [NonSerialized] internal bool destroyed;

        public Object()
        {
            instanceId = ++Engine.NextId;
            Engine.ById[instanceId] = this;
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Only a GameObject is copied and the rotation argument is ignored; Unity also copies the
        /// GameObject of a component passed in and returns the copied component, and applies the
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Copy(original as GameObject);
            copy.transform.position = position;
            return copy as T;
        }

        /// <summary>
        /// Only a live GameObject is queued, so a component passed here stays; Unity removes that
        /// component from its GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && go)
            {
                Engine.ToDestroy.Add(go);
            }
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> Components = new List<Component>();
        [NonSerialized] internal bool Prefab;
        [NonSerialized] bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)Components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed
            && (transform.parent == null ? !Prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, as on a UI object.
                t.Local = transform.Local;
                t.SetParent(transform.parent);
                Components[0] = t;
                t.gameObject = this;
                return c;
            }
            Attach(c);
            Engine.EmptyCollections(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            Components.Add(c);
        }

        /// <summary>
        /// The options argument is not passed on, so RequireReceiver changes nothing here; Unity
        /// logs an error when no script has the method.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (var b in Components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(b, methodName, value);
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Components on inactive children are found too, unlike Unity's default, which only
        /// returns components from active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            return transform.Children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>()
        {
            var own = GetComponent<T>();
            return own != null || transform.parent == null ? own : transform.parent.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool Awoken;
        [NonSerialized] internal bool Started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.StartRoutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
        }

        /// <summary>
        /// Stops the coroutines of this script started by that name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopRoutines(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            Engine.EmptyCollections(instance);
            return instance;
        }
    }

    public class Transform : Component
    {
        // Position relative to the parent; there is no rotation or scale.
        internal Vector3 Local;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> Children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? Local : parentTransform.position + Local; }
            set { Local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.Children.Remove(this);
            parentTransform = newParent;
            newParent?.Children.Add(this);
            position = world;
        }

        internal void Detach()
        {
            parentTransform?.Children.Remove(this);
            parentTransform = null;
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return Local; }
            set { Local = new Vector3(value.x, value.y, Local.z); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string menuName;
    }
}
