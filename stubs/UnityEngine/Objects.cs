// Stand-in for Unity's engine: game objects, components, transforms and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool announced = true;
        bool self = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted, whereas Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == self) return;
            self = value;
            // Unlike Unity, a change is also reported through Engine.Say as a show or hide line,
            // but only when the parent chain is active.
            if (transform.parent == null || transform.parent.gameObject.activeInHierarchy) Engine.Say((value ? "show " : "hide ") + name);
            Refresh();
            if (value) ShowTexts();
        }

        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now == announced) return;
            announced = now;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (announced && !b.awoken) { b.awoken = true; b.Call("Awake"); }
                    b.Sync();
                }
            if (!announced) Engine.StopCoroutines(c => c.owner.gameObject == this);
            foreach (var child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        // The texts and images that come into view with a shown object are read out, as a person would see them.
        void ShowTexts()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components)
            {
                if (c is UI.Text t && !string.IsNullOrEmpty(t.text)) Engine.Say(t.line);
                else if (c is UI.Image i && i.sprite != null) Engine.Say(i.line);
            }
            foreach (var child in transform.children) child.gameObject.ShowTexts();
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T)) && transform is T existing) return existing;
            var c = (Component)Activator.CreateInstance(typeof(T), true);
            c.go = this;
            if (c is Transform t)
            {
                t.Adopt(transform);
                transform = t;
                components[0] = t;
                return (T)c;
            }
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (announced) { b.awoken = true; b.Call("Awake"); b.Sync(); }
            }
            return (T)c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                MethodInfo m = value != null ? Engine.Method(b.GetType(), methodName, 1) : null;
                object[] args = null;
                if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) args = new[] { value };
                else m = Engine.Method(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                Engine.Invoke(m, b, args);
            }
            // Unity logs an error for a message with no receiver; here the line goes out through
            // Engine.Say instead.
            if (!received) Engine.Say($"{name}: SendMessage {methodName}({Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)}) has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// Only parent positions are added, with parent rotation and scale ignored, unlike Unity,
        /// which maps localPosition through the parent's rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            for (var t = p; t != null; t = t.parentTransform) if (t == this) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            gameObject.Refresh();
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        internal void Adopt(Transform old)
        {
            parentTransform = old.parentTransform;
            children = old.children;
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            foreach (var c in children) c.parentTransform = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (value == isEnabled) return; isEnabled = value; (this as MonoBehaviour)?.Sync(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;

        internal void Call(string method)
        {
            var m = Engine.Method(GetType(), method, 0);
            if (m != null) Engine.Invoke(m, this, null);
        }

        internal void Sync()
        {
            bool should = enabled && gameObject != null && gameObject.announced && awoken;
            if (should == running) return;
            running = should;
            Call(should ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == this);
        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f) throw new ArgumentException("Invoke repeat rate has to be larger than 0.00001F");
            Engine.Schedule(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        /// <summary>
        /// Writes to standard error, whereas Unity's print logs through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal long frame;
        internal double until;
        internal Coroutine() { }
    }
}
