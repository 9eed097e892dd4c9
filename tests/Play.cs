// Test helper: starts the game through the start program, with the game's singletons and PlayerPrefs fresh.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static CGamePlayerMgr Mgr => CGamePlayerMgr.GetInst();

    /// <summary>
    /// A new game past the prologue and tutorial ("DataSave" set), on the main screen with touches counting.
    /// </summary>
    public static void NewGame()
    {
        PlayerPrefs.Clear();
        PlayerPrefs.SetString("DataSave", "true");
        Restart();
    }

    /// <summary>
    /// Starts MainScene again on the PlayerPrefs as they are, as a second start of the phone would (tIsTest: the
    /// start option --test).
    /// </summary>
    public static void Restart(string tScene = "MainScene", bool tIsTest = false)
    {
        ResetSingletons();
        UnityEngine.Random.InitState(1);
        Host.Boot(null, tScene, tIsTest);
        Host.Wait(0.5f);
    }

    /// <summary>
    /// Runs typed lines, failing on any unknown target and on any error the frame clock caught.
    /// </summary>
    public static void Do(params string[] tLines)
    {
        foreach (string tLine in tLines)
        {
            string tOut = Host.Run(tLine);
            Assert.True(tOut == "" || tLine.StartsWith("show"), tLine + ": " + tOut);
        }
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }

    /// <summary>
    /// Presses that the screen refuses: each button is hidden, disabled or greyed, and nothing runs.
    /// </summary>
    public static void Refused(params string[] tLines)
    {
        foreach (string tLine in tLines)
        {
            Assert.EndsWith("can't be pressed now", Host.Run(tLine));
        }
    }

    /// <summary>
    /// The game's singletons (a static field of the class's own type) start anew, as in a new process.
    /// </summary>
    static void ResetSingletons()
    {
        foreach (Type tType in typeof(CMainScene).Assembly.GetTypes())
        {
            foreach (FieldInfo tField in tType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (tField.FieldType == tType && !tField.IsLiteral && !tField.IsInitOnly) tField.SetValue(null, null);
            }
        }
    }
}
