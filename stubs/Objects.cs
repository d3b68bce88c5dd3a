// A stand-in for the Unity engine, so that these scripts run without the engine: objects, game
// objects and components, the player loop that sends the scripts' messages, and the host members
// (Engine.Load, Engine.Step, SendMessage) with which a host does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        DontUnloadUnusedAsset = 32
    }

    public class Object
    {
        internal static readonly List<Object> Live = new List<Object>();
        internal bool destroyed;
        string objectName = "";

        public HideFlags hideFlags;

        public Object()
        {
            Live.Add(this);
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unity's Equals compares as == does, so a destroyed object equals null there; this stub
        /// compares references only, so that case gives false.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj && !Engine.PendingDestroy.Contains(obj))
            {
                Engine.PendingDestroy.Add(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Live.OfType<T>().FirstOrDefault(o => o && (!(o is Component c) || c.gameObject.activeInHierarchy));
        }
    }

    public class ScriptableObject : Object
    {
        internal bool enabledAsset;

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Engine.Load<T>(null);
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.Live.OfType<T>().Where(o => o).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.ActivationChanged(this, activeInHierarchy);
            }
        }

        internal void SetActiveQuietly(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Engine.SetSerializedDefaults(component, 0);
            component.Attach(this);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                for (int i = 0; i < transform.childCount; i++)
                {
                    found.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        /// <summary>host: calls methodName on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity sends messages only to active objects and by default logs an error when no
            // method receives one. This stub also sends to inactive objects and stays silent when
            // no method matches.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal void Attach(GameObject owner)
        {
            gameObject = owner;
            owner.components.Add(this);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>host: calls methodName on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal void SetEnabledQuietly(bool value)
        {
            isEnabled = value;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Engine.Invocation { Owner = this, Method = methodName, Due = Time.time + time, Rate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invokes.Add(new Engine.Invocation { Owner = this, Method = methodName, Due = Time.time + time, Rate = repeatRate });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine and honours yield instructions such as WaitForSeconds;
            // here every yielded value resumes the routine on the next Step.
            if (routine.MoveNext())
            {
                Engine.Routines.Add(new Engine.Routine { Owner = this, Body = routine, Frame = Engine.Frame });
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required components, unlike Unity, which
        /// adds them.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            // Prints exactly as Log does, with no warning marking, unlike Unity's console.
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, whereas Unity's PlayerPrefs are saved and
        /// persist between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        /// <summary>host: forgets every saved value.</summary>
        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WebGLPlayer
    }

    public static class Application
    {
        /// <summary>Settable by the host.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only stored: Step does not pace frames by it, whereas Unity tries to hold this rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
    }

    /// <summary>
    /// host: loads assets, plays frames, and does the engine's work behind the objects above.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due, Rate;
        }

        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
        }

        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static int Frame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Stands for loading a saved asset: serialized defaults, then set (the saved fields),
        /// then Awake and OnEnable.
        /// </summary>
        public static T Load<T>(Action<T> set) where T : ScriptableObject
        {
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            SetSerializedDefaults(asset, 0);
            set?.Invoke(asset);
            Send(asset, "Awake");
            asset.enabledAsset = true;
            Send(asset, "OnEnable");
            return asset;
        }

        /// <summary>Plays one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Frame++;
            foreach (var behaviour in Running())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            // FixedUpdate runs once per Step with Time.deltaTime, whereas Unity runs it on a fixed
            // timestep, zero or more times per frame.
            SendToRunning("FixedUpdate");
            // Non-kinematic bodies move by their velocity alone and no contacts are found, so the
            // host must send OnCollisionEnter itself. Unity's physics step also applies forces and
            // sends collision messages.
            foreach (var body in Object.Live.OfType<Rigidbody>().ToList())
            {
                if (body && !body.isKinematic && body.gameObject.activeInHierarchy)
                {
                    body.position = body.position + body.velocity * deltaTime;
                }
            }
            // Step sends no LateUpdate, which Unity sends after Update in each frame.
            SendToRunning("Update");
            foreach (var invocation in Invokes.ToList())
            {
                if (!invocation.Owner)
                {
                    Invokes.Remove(invocation);
                }
                else if (invocation.Due <= Time.time)
                {
                    if (invocation.Rate < 0)
                    {
                        Invokes.Remove(invocation);
                    }
                    invocation.Due += invocation.Rate;
                    Send(invocation.Owner, invocation.Method);
                }
            }
            // A routine on an inactive object is skipped and goes on once the object is active
            // again; Unity stops a coroutine for good when its object is deactivated.
            foreach (var routine in Routines.ToList())
            {
                if (!routine.Owner)
                {
                    Routines.Remove(routine);
                }
                else if (routine.Frame < Frame && routine.Owner.gameObject.activeInHierarchy)
                {
                    routine.Frame = Frame;
                    if (!routine.Body.MoveNext())
                    {
                        Routines.Remove(routine);
                    }
                }
            }
            foreach (var camera in Object.Live.OfType<Camera>().ToList())
            {
                if (IsRunning(camera))
                {
                    camera.Render();
                    camera.gameObject.SendMessage("OnPostRender");
                }
            }
            while (PendingDestroy.Count > 0)
            {
                var obj = PendingDestroy[0];
                PendingDestroy.RemoveAt(0);
                Kill(obj);
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Running()
        {
            return Object.Live.OfType<MonoBehaviour>().ToList();
        }

        /// <summary>Alive, enabled and on an object active in the hierarchy.</summary>
        internal static bool IsRunning(Behaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void SendToRunning(string message)
        {
            foreach (var behaviour in Running())
            {
                if (IsRunning(behaviour) && behaviour.started)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>Calls the most derived method of that name, at any access level.</summary>
        internal static object Send(object target, string message, object argument = null)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (IsRunning(behaviour))
            {
                Send(behaviour, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject obj, bool active)
        {
            var children = Enumerable.Range(0, obj.transform.childCount).Select(obj.transform.GetChild).ToList();
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (active)
                {
                    Wake(behaviour);
                }
                else if (behaviour.enabled)
                {
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (var child in children)
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        static void Kill(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                var all = gameObject.GetComponentsInChildrenAll();
                foreach (var component in all)
                {
                    KillComponent(component);
                }
                gameObject.transform.SetParent(null);
                foreach (var owner in all.Select(c => c.gameObject).Distinct())
                {
                    MarkDestroyed(owner);
                }
            }
            else if (obj is Component component)
            {
                KillComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                if (obj is ScriptableObject asset)
                {
                    if (asset.enabledAsset)
                    {
                        Send(asset, "OnDisable");
                    }
                    Send(asset, "OnDestroy");
                }
                MarkDestroyed(obj);
            }
        }

        static List<Component> GetComponentsInChildrenAll(this GameObject gameObject)
        {
            var all = new List<Component>(gameObject.components);
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                all.AddRange(gameObject.transform.GetChild(i).gameObject.GetComponentsInChildrenAll());
            }
            return all;
        }

        static void KillComponent(Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour.awoken && !behaviour.destroyed)
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "OnDisable");
                }
                Send(behaviour, "OnDestroy");
            }
            MarkDestroyed(component);
        }

        static void MarkDestroyed(Object obj)
        {
            obj.destroyed = true;
            Object.Live.Remove(obj);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                    {
                        yield return field;
                    }
                }
            }
        }

        static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsSerializable && type != typeof(string)
                && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type);
        }

        static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>What the serializer leaves in a new object's null fields.</summary>
        internal static void SetSerializedDefaults(object target, int depth)
        {
            foreach (var field in SerializedFields(target.GetType()))
            {
                if (field.GetValue(target) != null || depth > 8)
                {
                    continue;
                }
                var type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(target, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (IsList(type) || IsSerializableClass(type))
                {
                    var value = Activator.CreateInstance(type, true);
                    SetSerializedDefaults(value, depth + 1);
                    field.SetValue(target, value);
                }
            }
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            // Only game objects and components are copied. A ScriptableObject gives a null source
            // here and throws in CloneHierarchy, whereas Unity's Instantiate copies the asset.
            var source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<object, object>();
            var root = CloneHierarchy(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (var field in SerializedFields(from.GetType()))
                    {
                        field.SetValue(pair.Value, CloneValue(field.GetValue(from), map));
                    }
                }
            }
            if (parent != null)
            {
                root.transform.Reparent(parent);
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            if (root.activeInHierarchy)
            {
                ActivationChanged(root, true);
            }
            return (T)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.Attach(copy);
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)clone).SetEnabledQuietly(behaviour.enabled);
                }
                map[component] = clone;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneHierarchy(source.transform.GetChild(i).gameObject, map).transform.Reparent(copy.transform);
            }
            return copy;
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            }
            var type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(CloneValue(item, map));
                }
                return list;
            }
            if (IsSerializableClass(type))
            {
                var copy = Activator.CreateInstance(type, true);
                foreach (var field in SerializedFields(type))
                {
                    field.SetValue(copy, CloneValue(field.GetValue(value), map));
                }
                return copy;
            }
            return value;
        }
    }
}
