// Stand-in for UnityEngine's objects and components (Object, GameObject, Component, MonoBehaviour,
// Transform), holding only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// In this stub ToString gives only the name, whereas Unity's Object.ToString adds the type
        /// in brackets after it.
        /// </summary>
        public override string ToString() => name;

        /// <summary>A copy of original with its components and children, joining the loaded scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// In this stub any string is accepted as a tag, while Unity throws when a tag is set that
        /// is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal MonoBehaviour[] Scripts => components.OfType<MonoBehaviour>().ToArray();

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Switching on runs Awake (the first time) and OnEnable at once, here and below.</summary>
        public void SetActive(bool value)
        {
            if (value == active) return;
            active = value;
            if (activeInHierarchy) Wake(true);
        }

        internal void Wake(bool enabling)
        {
            foreach (var script in Scripts)
            {
                bool first = !script.awoken;
                script.awoken = true;
                if (first) script.Send("Awake");
                if (first || enabling) script.Send("OnEnable");
            }
            if (!enabling) return;
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i).gameObject;
                if (child.activeSelf) child.Wake(true);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in Scripts) received |= script.Send(methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (var component in components.Skip(1)) copy.components.Add(component.CopyFor(copy));
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Copy(copy.transform);
            return copy;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal Component CopyFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script) script.awoken = script.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls methodName after time seconds of game time, even if the object is switched off by then.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        /// <summary>Runs the routine to its first yield now, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add(routine);
        }

        /// <summary>Calls the method of that name, private ones included; false when there is none.</summary>
        internal bool Send(string method, object value = null)
        {
            var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return false;
            try
            {
                found.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the game plays on.
                Debug.Log(e.InnerException);
            }
            return true;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        readonly List<Transform> children = new();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }
}
