// Stand-in for the Unity player: starts the game server stand-in, registers the scenes, boots the game, runs frames and takes the user's taps and typing from standard input, printing what changed on screen. Billing and the server's answers are not the user's: the commands in Refused are turned down.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands, one a line: <c>Type.method [args]</c>, <c>toggle name</c>, <c>set Type.field text</c>,
/// <c>wait seconds</c>. After each, a second of game time runs and the changes are printed:
/// <c>name: text</c> for a Text, <c>+ name</c> / <c>- name</c> for an object shown / hidden.
/// A command on a target in Refused prints one line and runs nothing, no game time either.
/// </summary>
public static class Program
{
    /// <summary>What only a paid purchase or the server sets: a target equal to one of these, or
    /// starting with one that ends in '.', is refused.</summary>
    static readonly string[] Refused =
    {
        "SDKControl.", "DataBeanMenuUI.UnlockPlayerWithVIP", "LobbyUIController.togglePlayerWithVip",
        "MarketingController.Init", "BearMainController.isSucceedSdk",
        "GameBean.player_isBuyBear3", "GameBean.payYuekalibao", "GameBean.payXinshoulibao",
    };

    public static int Main()
    {
        // The game server stand-in in this process, on the address the game calls; if that is
        // taken, the server listening there answers.
        HttpListener server = null;
        try { server = GameServer.Start(Contant.serverUrl); }
        catch (Exception e) { Console.WriteLine("> server not started here (" + e.Message + "); using " + Contant.serverUrl); }
        Scenes.Register();
        LoadingUiController loading = Scenes.Boot().GetComponent<LoadingUiController>();
        // Up to 30 s of frames, until the loading screen shows its tap prompt.
        for (int i = 0; i < 900 && !loading.nextButton.activeSelf; i++)
        {
            Guard(delegate () { EngineLoop.RunFrames(1); });
        }
        Console.WriteLine("> ready: " + loading.m_LoadText.text + " " + loading.dengdaiDes.text);
        Screen before = new Screen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            float seconds = 1;
            Guard(delegate () { seconds = Run(line); });
            Guard(delegate () { EngineLoop.RunSeconds(seconds); });
            Screen after = new Screen();
            after.PrintChangesSince(before);
            before = after;
        }
        if (server != null) server.Stop();
        return 0;
    }

    static void Guard(Action run)
    {
        try { run(); }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("! " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>Runs one command; returns the game time to run after it.</summary>
    static float Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        string target = words[0] == "set" ? rest.Split(' ')[0] : words[0];
        if (Refused.Any(r => r.EndsWith(".") ? target.StartsWith(r) : target == r))
        {
            Console.WriteLine("! refused: " + target + " is billing's or the server's to set, not the user's");
            return 0;
        }
        switch (words[0])
        {
            case "wait":
                return float.Parse(rest, CultureInfo.InvariantCulture);
            case "toggle":
                Toggle toggle = FindObject(rest).GetComponent<Toggle>();
                toggle.isOn = toggle.group != null || !toggle.isOn; // a tap: grouped on, lone flips
                return 1;
            case "set":
                int space = rest.IndexOf(' ');
                Set(space < 0 ? rest : rest.Substring(0, space), space < 0 ? string.Empty : rest.Substring(space + 1));
                return 1;
        }
        Call(words[0], words.Skip(1).ToArray());
        return 1;
    }

    /// <summary>Calls the public method; the overload is chosen by the number of args.</summary>
    static void Call(string target, string[] args)
    {
        Type type = GameType(target);
        string name = target.Substring(target.LastIndexOf('.') + 1);
        MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).ToArray();
        if (methods.Length == 0) throw new MissingMethodException(type.Name, name);
        MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length)
            ?? methods.FirstOrDefault(m => m.GetParameters().Length > args.Length) ?? methods.Last();
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            if (i >= args.Length) values[i] = t.IsValueType ? Activator.CreateInstance(t) : null;
            else values[i] = Convert(i == ps.Length - 1 && t == typeof(string) ? string.Join(" ", args.Skip(i)) : args[i], t);
        }
        object result = method.Invoke(method.IsStatic ? null : Live(type), values);
        if (result != null && !(result is System.Collections.IEnumerator)) Console.WriteLine("= " + result);
    }

    /// <summary>Types into an InputField, or sets a plain (or static) field or property.</summary>
    static void Set(string target, string text)
    {
        Type type = GameType(target);
        string name = target.Substring(target.LastIndexOf('.') + 1);
        MemberInfo member = type.GetMember(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
        if (member == null) throw new MissingMemberException(type.Name, name);
        FieldInfo field = member as FieldInfo;
        PropertyInfo property = member as PropertyInfo;
        bool isStatic = field != null ? field.IsStatic : property.GetGetMethod(true).IsStatic;
        object owner = isStatic ? null : Live(type);
        object current = field != null ? field.GetValue(owner) : property.GetValue(owner);
        if (current is InputField) ((InputField)current).text = text;
        else if (field != null) field.SetValue(owner, Convert(text, field.FieldType));
        else property.SetValue(owner, Convert(text, property.PropertyType));
    }

    static Type GameType(string target)
    {
        string name = target.Substring(0, Math.Max(0, target.LastIndexOf('.')));
        Type type = typeof(BearMainController).Assembly.GetType(name);
        if (type == null) throw new ArgumentException("no game type '" + name + "'");
        return type;
    }

    /// <summary>The live component of that type, one in an active object first.</summary>
    static Component Live(Type type)
    {
        Component[] all = EngineLoop.AllObjects.Select(go => go.GetComponent(type)).Where(c => c != null).ToArray();
        Component found = all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
        if (found == null) throw new ArgumentException("no live " + type.Name);
        return found;
    }

    static GameObject FindObject(string name)
    {
        GameObject[] all = EngineLoop.AllObjects.Where(go => go.name == name).ToArray();
        GameObject found = all.FirstOrDefault(go => go.activeInHierarchy) ?? all.FirstOrDefault();
        if (found == null) throw new ArgumentException("no live object '" + name + "'");
        return found;
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(GameObject)) return FindObject(text);
        if (typeof(Component).IsAssignableFrom(type)) return FindObject(text).GetComponent(type);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Each live object's shown state and parent, and each Text's content.</summary>
    class Screen
    {
        readonly List<GameObject> order = new List<GameObject>();
        readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
        readonly Dictionary<GameObject, GameObject> parents = new Dictionary<GameObject, GameObject>();
        readonly Dictionary<GameObject, string> texts = new Dictionary<GameObject, string>();

        public Screen()
        {
            foreach (GameObject go in EngineLoop.AllObjects)
            {
                order.Add(go);
                shown[go] = go.activeSelf;
                parents[go] = go.transform.parent != null ? go.transform.parent.gameObject : null;
                Text text = go.GetComponents<Text>().FirstOrDefault();
                if (text != null) texts[go] = text.text ?? string.Empty;
            }
        }

        /// <summary>A new or destroyed part of the scene shows or hides at its top object only
        /// (a destroyed parent compares equal to null, hence ReferenceEquals).</summary>
        public void PrintChangesSince(Screen before)
        {
            foreach (GameObject go in before.order.Where(g => !shown.ContainsKey(g)))
            {
                GameObject parent = before.parents[go];
                if (before.shown[go] && (ReferenceEquals(parent, null) || shown.ContainsKey(parent))) Console.WriteLine("- " + go.name);
            }
            foreach (GameObject go in order)
            {
                bool was;
                if (before.shown.TryGetValue(go, out was) ? was != shown[go]
                    : shown[go] && (ReferenceEquals(parents[go], null) || before.shown.ContainsKey(parents[go])))
                {
                    Console.WriteLine((shown[go] ? "+ " : "- ") + go.name);
                }
                string text, old;
                if (texts.TryGetValue(go, out text) && (before.texts.TryGetValue(go, out old) ? old != text : text.Length > 0))
                {
                    Console.WriteLine(go.name + ": " + text);
                }
            }
        }
    }
}
