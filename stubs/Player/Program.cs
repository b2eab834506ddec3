// Stand-in for Unity's player: builds the game's scene, then plays the commands read from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Player
{
    static readonly string[] storeOnly = { "removeAds", "enableCoinDoubler", "unlockAll" };
    static readonly Type[] argTypes = { typeof(int), typeof(float), typeof(bool), typeof(string) };

    static void Main()
    {
        foreach (var type in typeof(uiManager).Assembly.GetTypes())
            foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
        Engine.Play();
        // Exactly one frame runs before the first command, and after that time advances only on
        // "wait", unlike Unity's player, whose frames run on their own.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            try { Command(line.Trim()); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message.Replace('\n', ' '));
            }
        }
    }

    static string[] Split(string text, int parts) =>
        text.Split((char[])null, parts, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();

    static void Command(string line)
    {
        var w = Split(line, int.MaxValue);
        switch (w[0])
        {
            case "wait":
                if (w.Length != 2) Console.WriteLine("usage: wait <seconds>");
                else Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                if (w.Length != 2) Console.WriteLine("usage: key <KeyCode>");
                else if (Enum.TryParse(w[1], out KeyCode key) && Enum.IsDefined(key)) Engine.PressKey(key);
                else Console.WriteLine("no key named " + w[1]);
                return;
            case "enter":
            case "exit":
            case "collide":
                if (w.Length != 3) Console.WriteLine($"usage: {w[0]} <object> <other>");
                else if (w[0] == "enter") Engine.Enter(w[1], w[2]);
                else if (w[0] == "exit") Engine.Exit(w[1], w[2]);
                else Engine.Collide(w[1], w[2]);
                return;
        }
        if (w.Length < 2) { Console.WriteLine("unknown command " + w[0]); return; }
        Tap(w[0], w[1], w.Length > 2 ? Split(line, 3)[2] : "");
    }

    static void Tap(string objectName, string methodName, string rest)
    {
        var obj = Engine.Find(objectName);
        if (obj == null) { Console.WriteLine("no object named " + objectName); return; }
        if (!Engine.InView(obj)) { Console.WriteLine(objectName + " is not in view"); return; }
        if (storeOnly.Contains(methodName)) { Console.WriteLine(methodName + ": only the store calls this"); return; }
        int count = Split(rest, int.MaxValue).Length;
        foreach (var c in obj.components)
        {
            var candidates = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == methodName && !m.IsGenericMethodDefinition && m.GetParameters().All(p => argTypes.Contains(p.ParameterType))).ToArray();
            var method = candidates.FirstOrDefault(m => m.GetParameters().Length == count)
                ?? candidates.FirstOrDefault(m => m.GetParameters().Length is int n && n > 0 && n < count && m.GetParameters()[n - 1].ParameterType == typeof(string));
            if (method == null) continue;
            var parameters = method.GetParameters();
            var words = parameters.Length == 0 ? new string[0] : Split(rest, parameters.Length);
            var args = parameters.Select((p, i) => Convert(words[i], p.ParameterType)).ToArray();
            var result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture);
            if (result is IEnumerator routine && c is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
            return;
        }
        Console.WriteLine($"{objectName} has no method {methodName}" + (count > 0 ? $" taking {count} arguments" : ""));
    }

    static object Convert(string word, Type type) =>
        type == typeof(int) ? int.Parse(word, CultureInfo.InvariantCulture)
        : type == typeof(float) ? float.Parse(word, CultureInfo.InvariantCulture)
        : type == typeof(bool) ? bool.Parse(word)
        : (object)word;
}
