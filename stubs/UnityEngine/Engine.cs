// Stand-in for the Unity engine's player loop: the host's part.
// Host calls: Engine.LoadScene(scripts, build) loads a scene built in code, Engine.Frame(seconds,
// touches) runs one frame, Engine.Prefab(name) makes an object that is not in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<GameObject> ToDestroy = new List<GameObject>();
        internal static Dictionary<int, Object> ById = new Dictionary<int, Object>();
        internal static int NextId;

        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int frame;

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public double ResumeAt;
            public int ResumeFrame;
            public string Name;
        }

        /// <summary>
        /// Destroys every object, clears the static fields of the game's classes, as a domain
        /// reload does, and the engine's own state, then builds the new scene. Instance ids go on
        /// counting, as they hold for one session only.
        /// </summary>
        public static void LoadScene(Assembly scripts, Action build)
        {
            ToDestroy.AddRange(Objects.Where(o => o.transform.parent == null));
            DestroyPending();
            foreach (var type in scripts.GetTypes().Where(t => !t.Name.Contains('<') && !t.ContainsGenericParameters))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
            }
            Objects.Clear();
            ById.Clear();
            routines.Clear();
            contacts.Clear();
            frame = 0;
            Time.time = 0;
            // Seed 0 gives the same random numbers on every load; Unity seeds its generator anew
            // at each launch.
            Random.Generator = new System.Random(0);
            Social.Active = null;
            PlayerPrefs.Values = null;
            Screen.Labels.Clear();
            build();
        }

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.Prefab = true;
            return prefab;
        }

        /// <summary>
        /// One frame: Awake and Start of new components, physics, Update, coroutines, OnGUI,
        /// then the frame's Destroys.
        /// </summary>
        public static void Frame(float seconds, params Touch[] touches)
        {
            frame++;
            Time.deltaTime = Time.unscaledDeltaTime = seconds;
            Time.time += seconds;
            Input.touches = touches;
            StartNew();
            // Physics runs once per frame with the frame's own step and FixedUpdate is never
            // called, where Unity steps physics on its fixed timestep.
            Physics(seconds);
            StartNew();
            foreach (var b in Behaviours().Where(b => b.enabled && b.Started))
            {
                Call(b, "Update");
            }
            foreach (var r in routines.ToList())
            {
                if (!r.Owner || !r.Owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (frame >= r.ResumeFrame && Time.time >= r.ResumeAt - 1e-5)
                {
                    Step(r);
                }
            }
            Screen.Labels.Clear();
            foreach (var b in Behaviours().Where(b => b.enabled && b.Started))
            {
                Call(b, "OnGUI");
            }
            DestroyPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active<MonoBehaviour>();
        }

        internal static List<T> Active<T>()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>()).ToList();
        }

        static void StartNew()
        {
            while (true)
            {
                var waking = Behaviours().Where(b => !b.Awoken).ToList();
                foreach (var b in waking)
                {
                    b.Awoken = true;
                    // OnEnable and OnDisable are never sent by this stub; Unity calls OnEnable
                    // right after Awake and again on each re-enable.
                    Call(b, "Awake");
                }
                var starting = Behaviours().Where(b => b.Awoken && !b.Started && b.enabled).ToList();
                if (waking.Count == 0 && starting.Count == 0)
                {
                    return;
                }
                foreach (var b in starting)
                {
                    b.Started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Physics(float seconds)
        {
            foreach (var body in Active<Rigidbody2D>())
            {
                // Velocity only moves the body: no gravity, drag, rotation or pushing colliders
                // apart, unlike Unity's Rigidbody2D, whose default gravity pulls it down.
                var v = body.velocity;
                v.x = (body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0 ? 0 : v.x;
                v.y = (body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0 ? 0 : v.y;
                body.transform.Translate(v * seconds);
            }
            foreach (var source in Active<AudioSource>())
            {
                source.Advance(seconds);
            }
            var colliders = Active<CircleCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if ((!bodyA && !bodyB) || bodyA == bodyB
                        || Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool entered = !contacts.Contains((a, b));
                    // Only enter and stay for triggers and enter for collisions are sent;
                    // OnTriggerExit2D, OnCollisionStay2D and OnCollisionExit2D, which Unity sends,
                    // never come.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, b, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D", b, a);
                    }
                    else if (entered)
                    {
                        Send(a, b, "OnCollisionEnter2D", new Collision2D { collider = b }, new Collision2D { collider = a });
                    }
                }
            }
            contacts = now;
        }

        static void Send(Collider2D a, Collider2D b, string message, object toA, object toB)
        {
            foreach (var m in a.gameObject.Components.OfType<MonoBehaviour>().ToList())
            {
                Call(m, message, toA);
            }
            foreach (var m in b.gameObject.Components.OfType<MonoBehaviour>().ToList())
            {
                Call(m, message, toB);
            }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a message method where the script has one; an exception is logged, as Unity
        /// logs it, and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var method = Method(target.GetType(), name, args.Length) ?? (args.Length == 1 ? Method(target.GetType(), name, 0) : null);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps, string name = null)
        {
            var r = new Routine { Owner = owner, Steps = steps, Name = name };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(r => r.Owner == owner && r.Name == name);
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.Steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.ResumeFrame = frame + 1;
            r.ResumeAt = r.Steps.Current is WaitForSeconds wait ? Time.time + wait.Seconds : 0;
        }

        static void DestroyPending()
        {
            while (ToDestroy.Count > 0)
            {
                var batch = ToDestroy.ToList();
                ToDestroy.Clear();
                foreach (var go in batch)
                {
                    Remove(go);
                    go.transform.Detach();
                }
            }
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (var child in go.transform.Children.ToList())
            {
                Remove(child.gameObject);
            }
            foreach (var b in go.Components.OfType<MonoBehaviour>().Where(b => b.Awoken).ToList())
            {
                Call(b, "OnDestroy");
            }
            go.destroyed = true;
            go.Components.ForEach(c => c.destroyed = true);
            Objects.Remove(go);
        }

        /// <summary>
        /// Instantiate's copy: every object and component of the original, with its serialized
        /// fields, and references to objects inside the original pointing at their copies.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyObjects(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (Serialized(field, t.Assembly == typeof(Engine).Assembly))
                        {
                            field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            copy.Components.Clear();
            foreach (var c in original.Components)
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                map[c] = made;
            }
            copy.transform.SetParent(parent);
            foreach (var child in original.transform.Children)
            {
                CopyObjects(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// The engine's own fields are copied unless marked NonSerialized; a script's when public
        /// or [SerializeField], as Unity's serializer does.
        /// </summary>
        internal static bool Serialized(FieldInfo field, bool engineField)
        {
            // Readonly fields pass this test and are copied too, though Unity's serializer skips
            // them.
            return !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                && (engineField || field.IsPublic || field.IsDefined(typeof(SerializeField)));
        }

        /// <summary>
        /// A script's serialized arrays and lists start empty, not null, as Unity's serializer
        /// leaves them.
        /// </summary>
        internal static void EmptyCollections(object script)
        {
            for (var t = script.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool collection = field.FieldType.IsArray || (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>));
                    if (collection && Serialized(field, false) && field.GetValue(script) == null)
                    {
                        field.SetValue(script, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other reference, such as a [Serializable] class instance or a public Dictionary,
            // is shared between copy and original, where Unity's Instantiate gives the copy its
            // own.
            return value;
        }
    }
}
