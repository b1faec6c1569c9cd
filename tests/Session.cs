using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Scenes, scores and the players' settings are statics shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the program as a player does, from the main menu, keeping what it prints; on disposal it
/// puts back every static that a test or the game changed.
/// </summary>
public class Session : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    readonly (int, int, bool, bool) select = (Select.p1score, Select.p2score, Select.isquickgame, Select.israndomgame);
    readonly (int, int, int, bool) player1 = (Player1.speed, Player1.push, Player1.randskill1, Player1.silent);
    readonly (int, int, int, bool) player2 = (Player2.speed, Player2.push, Player2.randskill2, Player2.silent);
    public readonly Host host;
    /// <summary>The stage script whose private fields a test sets to reach a known hand, draw or side.</summary>
    protected MonoBehaviour game;

    public Session()
    {
        host = new Host(printed);
    }

    /// <summary>Types the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = printed.GetStringBuilder().Length;
        foreach (string command in commands)
            host.Command(command);
        return printed.ToString().Substring(from);
    }

    /// <summary>What the last command printed for the screen.</summary>
    public string Screen(params string[] commands)
    {
        string output = Do(commands);
        return output.Substring(output.LastIndexOf("scene "));
    }

    protected void Set(string field, object value) => Field(field).SetValue(game, value);
    protected T Get<T>(string field) => (T)Field(field).GetValue(game);
    FieldInfo Field(string name) => game.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    protected static void Place(float x1, float z1, float x2, float z2)
    {
        GameObject.Find("Player1").transform.position = new Vector3(x1, 1, z1);
        GameObject.Find("Player2").transform.position = new Vector3(x2, 1, z2);
    }

    public void Dispose()
    {
        (Select.p1score, Select.p2score, Select.isquickgame, Select.israndomgame) = select;
        (Player1.speed, Player1.push, Player1.randskill1, Player1.silent) = player1;
        (Player2.speed, Player2.push, Player2.randskill2, Player2.silent) = player2;
        Game1.endgame = false;
    }
}
