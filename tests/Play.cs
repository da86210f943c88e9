// Starts the game through the host, as a player does, from a fresh data folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share static game state, so the assembly runs them one at a time.
/// </summary>
static class Play
{
    public static StringWriter Log;

    /// <summary>A fresh install at the given level: new data folder, statics as at a new start.</summary>
    public static string Start(string channel = "", int level = 0)
    {
        // Each Start gets its own temporary data folder so no earlier test's save is loaded.
        // Restart keeps the folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Restart(channel, level);
        return Program.Show();
    }

    /// <summary>Starts the program again on the same data folder.</summary>
    public static void Restart(string channel = "", int level = 0)
    {
        scr_Perm.i_level = level;
        // Statics outlive a run, so they are reset to their new-start values before the program
        // starts again.
        scr_Perm.i_gems = scr_Game.i_best = scr_Map.index = scr_Perm.difficulty = 0;
        scr_Perm.accept = scr_Map.max = false;
        scr_Perm.skins = new();
        scr_Perm.type.Clear();
        AndroidJavaObject.ApprovePayments(false);
        // A new writer on every start means Log holds only this run's output.
        Console.SetOut(Log = new StringWriter());
        Program.Start(channel);
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Program.Command)) + Program.Show();

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static Rigidbody[] Balls() => UnityEngine.Object.FindObjectsOfType<Rigidbody>().Where(b => b.tag == "Ball").ToArray();

    public static string Skin() => Find<scr_Player>().GetComponentInChildren<str_name>().skinName;
}
