using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the Player does: the scene builders, the boot object and the frame loop, with
/// the game server stand-in on a loopback port and the saves in a file of their own.
/// </summary>
public static class Harness
{
    public static readonly string ServerUrl;

    static Harness()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        ServerUrl = "http://127.0.0.1:" + port + "/";
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServerUrl);
        GameServer.Start(ServerUrl);
        SnapshotGameStatics();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "bear-tests-" + port + ".json");
    }

    /// <summary>A first launch: no save, fresh game statics, loading screen up to its tap prompt.</summary>
    public static LoadingUiController Start()
    {
        PlayerPrefs.DeleteAll();
        return Restart();
    }

    /// <summary>Quits and launches again, keeping the save.</summary>
    public static LoadingUiController Restart()
    {
        EngineLoop.Reset();
        ResetGameStatics();
        Scenes.Register();
        LoadingUiController loading = Scenes.Boot().GetComponent<LoadingUiController>();
        for (int i = 0; i < 40 && loading.timer < 100; i++)
        {
            EngineLoop.RunSeconds(0.5f);
        }
        EngineLoop.RunSeconds(3);
        return loading;
    }

    /// <summary>Boots, taps through the loading screen, agrees and enters the menu.</summary>
    public static LobbyUIController Menu()
    {
        Start().next();
        LobbyUIController lobby = LobbyUIController.s_lobbyUIController;
        lobby.openXieyi(false);
        lobby.setYiyuedu();
        lobby.gotoMenu(null);
        Run(3);
        return lobby;
    }

    public static void Run(float seconds)
    {
        EngineLoop.RunSeconds(seconds);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>Switches on the index-th toggle under that object, as a tap would.</summary>
    public static void Tap(Transform toggles, int index)
    {
        toggles.GetChild(index).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        Run(1);
    }

    public static string Prompt()
    {
        return Find<PromptOptionInfomationController>().m_promptText.text;
    }

    public static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static readonly Dictionary<FieldInfo, object> s_initialStatics = new Dictionary<FieldInfo, object>();

    /// <summary>Every game static as a new process has it, before any game code runs.</summary>
    static void SnapshotGameStatics()
    {
        foreach (Type type in typeof(GameBean).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    s_initialStatics[field] = field.GetValue(null);
                }
            }
        }
    }

    /// <summary>A new process starts with every static as its initialiser leaves it.</summary>
    static void ResetGameStatics()
    {
        foreach (KeyValuePair<FieldInfo, object> pair in s_initialStatics)
        {
            object value = pair.Value;
            if (value is Array)
            {
                value = ((Array)value).Clone();
            }
            else if (value is IList)
            {
                value = Activator.CreateInstance(value.GetType(), value);
            }
            pair.Key.SetValue(null, value);
        }
    }
}
