// Stand-in for the engine's object model: Object (with "destroyed equals null"), GameObject,
// Component, Behaviour, MonoBehaviour and the script attributes. The life-cycle calls, Invoke,
// coroutines and destroying live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int id = NewId();
        internal bool destroyed;

        internal static int NewId() => ++s_NextId;

        public virtual string name { get; set; } = "";

        public int GetInstanceID() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        /// <summary>
        /// This gives the bare name, where Unity adds the type in brackets, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        /// <summary>
        /// Only a GameObject can be cloned here, and any other Object fails the cast, where Unity
        /// also clones components and other objects.
        /// </summary>
        public static Object Instantiate(Object original) => Host.Clone((GameObject)original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Clone((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.Destroy(obj, false);
        public static void DestroyObject(Object obj) => Host.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => Host.Destroy(obj, true);

        public static T FindObjectOfType<T>() where T : Component =>
            Host.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeFlag = true;
        internal bool inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Host.Register(this);
        }

        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeFlag = value;
            Host.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Host.Attach(this, new T());
        public Component AddComponent(Type type) => Host.Attach(this, (Component)Activator.CreateInstance(type));

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

        /// <summary>
        /// Inactive children are included here, while Unity's form without includeInactive leaves
        /// out components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component =>
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Calls the named method on each script of an active object; a method that takes one
        // parameter gets value.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Host.Call(script, methodName, value);
        }

        /// <summary>
        /// Only whole names are matched here, while Unity also reads a name with '/' as a path
        /// through parents.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

        public Renderer renderer => go.renderer;
        public Rigidbody rigidbody => go.rigidbody;
        public GUITexture guiTexture => go.guiTexture;
        public GUIText guiText => go.guiText;
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Host.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);

        public void StartCoroutine(string methodName, object value) =>
            Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, value), methodName);

        public void StopCoroutine(string methodName) => Host.StopCoroutines(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
