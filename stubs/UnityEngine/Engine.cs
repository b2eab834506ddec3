// Stand-in for Unity's engine: the frame loop, time, input, screen and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Call
        {
            public MonoBehaviour owner;
            public string name;
            public MethodInfo method;
            public double at;
            public float rate;
            public long frame;
            public bool dead;
        }

        const double Epsilon = 1e-7;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Call> invokes = new List<Call>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static double time;
        internal static long frame;
        internal static float deltaTime, unscaledDeltaTime, timeScale = 1;
        internal static bool played;

        public static TextWriter Output { get; set; }

        public static void NewScene()
        {
            objects.Clear();
            behaviours.Clear();
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
            invokes.Clear();
            pressed.Clear();
            keysUp.Clear();
            time = 0;
            frame = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s times timeScale, while Unity measures the real
            // frame time.
            unscaledDeltaTime = 1f / 60f;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            // A key given to PressKey reads as released through GetKeyUp for the next frame only,
            // since this stub keeps no held-key state.
            keysUp = pressed;
            pressed = new HashSet<KeyCode>();
            var all = behaviours.ToArray();
            foreach (var b in all) if (!b.started && b.running) { b.started = true; b.Call("Start"); }
            foreach (var b in all) if (b.started && b.running) b.Call("Update");
            foreach (var i in invokes.Where(i => !i.dead && frame > i.frame && time + Epsilon >= i.at).OrderBy(i => i.at).ToList())
            {
                if (i.dead) continue;
                if (i.rate > 0) { i.at += i.rate; i.frame = frame; }
                else i.dead = true;
                Invoke(i.method, i.owner, null);
            }
            invokes.RemoveAll(i => i.dead);
            foreach (var c in coroutines.ToArray()) if (!c.done && frame > c.frame && time + Epsilon >= c.until) Step(c);
            coroutines.RemoveAll(c => c.done);
            keysUp = new HashSet<KeyCode>();
        }

        public static void Run(float seconds)
        {
            for (long i = 0, n = (long)Math.Round(seconds * 60.0); i < n; i++) Frame();
        }

        public static void PressKey(KeyCode key) => pressed.Add(key);

        // Several levels hold an object of the same name: the one in view comes first.
        public static GameObject Find(string name) => objects.Find(o => o.name == name && o.activeInHierarchy) ?? objects.Find(o => o.name == name);

        public static void Enter(string obj, string other) => Touch(obj, other, "OnTriggerEnter", true);
        public static void Exit(string obj, string other) => Touch(obj, other, "OnTriggerExit", true);
        public static void Collide(string obj, string other) => Touch(obj, other, "OnCollisionEnter", false);

        public static void Play()
        {
            played = true;
            Output = Console.Out;
        }

        static void Touch(string objName, string otherName, string message, bool trigger)
        {
            var obj = Find(objName) ?? throw new ArgumentException("no object named " + objName);
            var other = Find(otherName) ?? throw new ArgumentException("no object named " + otherName);
            var collider = other.GetComponent<Collider>();
            if (trigger && collider == null) throw new ArgumentException(otherName + " has no Collider");
            if (!InView(obj) || !InView(other)) return;
            object arg = trigger ? collider : new Collision(other, collider);
            foreach (var c in obj.components.ToArray())
                if (c is MonoBehaviour b && Method(b.GetType(), message, 1) is MethodInfo m) Invoke(m, b, new[] { arg });
        }

        // Shown, and its own collider, if it has one, is on.
        internal static bool InView(GameObject g) => g.activeInHierarchy && g.GetComponent<Collider>()?.enabled != false;

        internal static void Say(string line) => Output?.WriteLine(line);

        internal static void Say(GameObject g, string line)
        {
            if (Output != null && g != null && g.activeInHierarchy) Output.WriteLine(line);
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
            return methods[(type, name, argc)] = found;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args) =>
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch { c.done = true; throw; }
            if (c.done) return;
            if (!more) { c.done = true; return; }
            c.frame = frame;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : double.NegativeInfinity;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (which(c)) c.done = true;
        }

        internal static void Schedule(MonoBehaviour owner, string name, float delay, float rate)
        {
            var m = Method(owner.GetType(), name, 0);
            if (m == null) { Console.Error.WriteLine($"Trying to Invoke method: {owner.GetType().Name}.{name} couldn't be called."); return; }
            invokes.Add(new Call { owner = owner, name = name, method = m, at = time + delay, rate = rate, frame = frame });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (var i in invokes) if (i.owner == owner && (name == null || i.name == name)) i.dead = true;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape is defined, with the same value as in Unity, which has many more keys.
        /// </summary>
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen) => Engine.Say($"screen {width}x{height}");
    }

    public static class Application
    {
        public static bool isEditor => !Engine.played;
        public static void OpenURL(string url) => Engine.Say("open " + url);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
