// The start program: does Unity's part for the game. It registers the scenes, runs the frame clock and
// reads typed lines as a player's fingers (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float Frame = 1f / 30f;

    public static bool IsQuit;

    // The start option --test: the title scene's mIsTest, as set in the inspector.
    public static bool IsTest;

    /// <summary>
    /// Starts the game as the phone would: PlayerPrefs from the file (null keeps them in memory), then TitleScene.
    /// </summary>
    public static void Boot(string tPrefsPath, string tScene = "TitleScene", bool tIsTest = false)
    {
        IsQuit = false;
        IsTest = tIsTest;
        Engine.Reset();
        PlayerPrefs.FilePath = tPrefsPath;
        Scenes.Register();
        SceneManager.LoadScene(tScene);
        Engine.Tick(Frame);
    }

    public static void Wait(float tSeconds)
    {
        for (float tTime = 0; tTime < tSeconds - 0.0001f && !IsQuit; tTime += Frame)
        {
            Engine.Tick(Frame);
            QuitChk();
        }
    }

    /// <summary>
    /// Every alive scene object's components of type T, in tree order.
    /// </summary>
    public static List<T> FindAll<T>() where T : Component
    {
        return Engine.Roots.SelectMany(tRoot => tRoot.GetComponentsInChildren<T>(true)).ToList();
    }

    /// <summary>
    /// The scene's T: the first one active in the hierarchy, else the first one.
    /// </summary>
    public static T Find<T>() where T : Component
    {
        List<T> tList = FindAll<T>();
        return tList.FirstOrDefault(tItem => tItem.gameObject.activeInHierarchy) ?? tList.FirstOrDefault();
    }

    public static Collider2D FindCollider(string tTag)
    {
        return FindAll<Collider2D>().FirstOrDefault(tItem => tItem.gameObject.tag == tTag && tItem.enabled && tItem.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Runs one typed line and returns what it prints.
    /// </summary>
    public static string Run(string tLine)
    {
        string[] tWords = tLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (tWords.Length == 0) return "";
        try
        {
            switch (tWords[0])
            {
                case "press": return Press(tWords[1], tWords.Skip(2).ToArray());
                case "touch": return Touch(tWords[1], tWords.Length > 2 ? float.Parse(tWords[2], CultureInfo.InvariantCulture) : 0);
                case "hold": return Touch(tWords[1], float.Parse(tWords[2], CultureInfo.InvariantCulture));
                case "type": return Type(tWords[1], string.Join(" ", tWords.Skip(2)));
                case "wait": Wait(float.Parse(tWords[1], CultureInfo.InvariantCulture)); return "";
                case "back": Input.SetKeyDown(KeyCode.Escape); Engine.Tick(Frame); QuitChk(); return "";
                case "show": return Show(tWords.Length > 1 ? tWords[1] : null);
                case "quit": Application.Quit(); QuitChk(); return "";
                default: return "unknown command: " + tWords[0];
            }
        }
        catch (Exception tEx) when (tEx is IndexOutOfRangeException || tEx is FormatException || tEx is ArgumentException)
        {
            return "usage: " + tLine + " (" + tEx.Message + ")";
        }
    }

    /// <summary>
    /// Clicks the button hooked to a handler, as a finger does: "CFairyPanel.OnClickbtn_LevelUp 0", or
    /// "CEventCat[2].OnClickbtn_Event" for the third object of that class. A button that is hidden, not enabled, not
    /// interactable or covered can't be pressed (see Pressable). Then one frame runs.
    /// </summary>
    static string Press(string tTarget, string[] tArgs)
    {
        string tLine = string.Join(" ", new[] { tTarget }.Concat(tArgs));
        List<(Button mButton, UnityEvent mEvent, int mCall)> tFound = Calls().Where(c => Line(c, tTarget.Contains('[')) == tLine).ToList();
        if (tFound.Count == 0) return "no button for " + tLine;
        (Button mButton, UnityEvent mEvent, int mCall) tLive = tFound.FirstOrDefault(c => Pressable(c));
        if (tLive.mButton == null) return tLine + ": the button can't be pressed now";
        tLive.mEvent.Invoke();
        Engine.Tick(Frame);
        QuitChk();
        return "";
    }

    /// <summary>
    /// Every handler hooked to a button of the scene: the button, the event (its click, or a finger down or up) and
    /// the call's place in it.
    /// </summary>
    static IEnumerable<(Button, UnityEvent, int)> Calls(Button tOnly = null)
    {
        foreach (Button tButton in tOnly != null ? new List<Button> { tOnly } : FindAll<Button>())
        {
            EventTrigger tTrigger = tButton.GetComponent<EventTrigger>();
            foreach (UnityEvent tEvent in new UnityEvent[] { tButton.onClick }.Concat(tTrigger?.triggers.Select(e => e.callback) ?? new UnityEvent[0]))
            {
                for (int i = 0; i < tEvent.GetPersistentEventCount(); i++) yield return (tButton, tEvent, i);
            }
        }
    }

    // The press line of a call: "CLASS.METHOD ARG", or "CLASS[N].METHOD ARG" with the object's place among its class's.
    static string Line((Button, UnityEvent mEvent, int mCall) tCall, bool tIndexed)
    {
        Component tTarget = (Component)tCall.mEvent.GetPersistentTarget(tCall.mCall);
        string tClass = tTarget.GetType().Name;
        if (tIndexed) tClass += "[" + FindAll<Component>().Where(t => t.GetType() == tTarget.GetType()).ToList().IndexOf(tTarget) + "]";
        return string.Join(" ", new[] { tClass + "." + tCall.mEvent.GetPersistentMethodName(tCall.mCall) }
            .Concat(tCall.mEvent.GetPersistentArguments(tCall.mCall).Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))));
    }

    // A shown button that is enabled, not greyed and under no cover; a finger lifting (an EventTrigger's PointerUp)
    // reaches the button it went down on whenever that is shown.
    static bool Pressable((Button mButton, UnityEvent mEvent, int) tCall)
    {
        Button tButton = tCall.mButton;
        if (tButton.GetComponent<EventTrigger>()?.triggers.Any(e => e.eventID == EventTriggerType.PointerUp && e.callback == tCall.mEvent) == true) return tButton.gameObject.activeInHierarchy;
        return tButton.gameObject.activeInHierarchy && tButton.enabled && tButton.interactable && !Cover.Over(tButton);
    }

    /// <summary>
    /// Types into an input field: "CsettingPanel.mpInputField 5" puts "5" in that field of the scene's CsettingPanel.
    /// </summary>
    static string Type(string tTarget, string tText)
    {
        int tDot = tTarget.LastIndexOf('.');
        Type tType = typeof(CMainScene).Assembly.GetType(tTarget.Substring(0, tDot));
        FieldInfo tField = tType?.GetField(tTarget.Substring(tDot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        Component tObj = tType == null ? null : FindAll<Component>().FirstOrDefault(tItem => tType.IsInstanceOfType(tItem) && tItem.gameObject.activeInHierarchy);
        if (tField == null || tObj == null || !(tField.GetValue(tObj) is UnityEngine.UI.InputField tInput)) return "no input field " + tTarget + " on the screen";
        tInput.text = tText;
        return "";
    }

    /// <summary>
    /// A finger on the tagged collider: held for tHold seconds (Stationary), then lifted (Ended).
    /// </summary>
    static string Touch(string tTag, float tHold)
    {
        Collider2D tCollider = FindCollider(tTag);
        if (tCollider == null) return "nothing tagged " + tTag + " can be touched now";
        // An open popup covers the screen: the finger lands on it.
        EventSystem.current.pointerOverUI = FindAll<CPopUpMold>().Any(p => p.gameObject.activeInHierarchy);
        Vector2 tPos = tCollider.transform.position;
        Input.mousePosition = tPos;
        for (float tTime = 0; tTime < tHold; tTime += Frame)
        {
            Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Stationary, position = tPos });
            Engine.Tick(Frame);
        }
        Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Ended, position = tPos });
        Engine.Tick(Frame);
        Input.SetTouches();
        Engine.Tick(Frame);
        QuitChk();
        return "";
    }

    /// <summary>
    /// The screen: the open panels and the texts of the active objects, under the object named tFilter if given.
    /// </summary>
    public static string Show(string tFilter)
    {
        StringBuilder tOut = new StringBuilder("[" + SceneManager.ActiveSceneName + "]\n");
        IEnumerable<GameObject> tRoots = Engine.Roots;
        if (tFilter != null)
        {
            tRoots = Engine.Roots.SelectMany(tRoot => tRoot.GetComponentsInChildren<Transform>(true))
                .Where(tItem => tItem.gameObject.name == tFilter || tItem.GetComponents<Component>().Any(tComp => tComp.GetType().Name == tFilter)).Select(tItem => tItem.gameObject);
        }
        foreach (GameObject tRoot in tRoots.ToList())
        {
            ShowTree(tRoot.transform, "", tOut);
        }
        return tOut.ToString();
    }

    static void ShowTree(Transform tNode, string tPath, StringBuilder tOut)
    {
        if (!tNode.gameObject.activeInHierarchy) return;
        tPath = tPath == "" ? tNode.gameObject.name : tPath + "/" + tNode.gameObject.name;
        // Panels, molds and popups that are open.
        CMold tMold = tNode.GetComponent<CMold>();
        if (tMold != null && tNode.parent != null && (tMold.GetType().Name.EndsWith("Panel") || tMold.GetType().Name.EndsWith("Mold") || tNode.parent.GetComponent<CPopUpMold>() != null))
        {
            tOut.Append("open: ").Append(tMold.GetType().Name).Append('\n');
        }
        UnityEngine.UI.Text tText = tNode.GetComponent<UnityEngine.UI.Text>();
        if (tText != null && tText.enabled && !string.IsNullOrEmpty(tText.text))
        {
            tOut.Append(tPath).Append(": ").Append(tText.text.Replace("\n", " / ")).Append('\n');
        }
        // A button shows the press line of each handler hooked to it, and whether it can be pressed now.
        Button tButton = tNode.GetComponent<Button>();
        if (tButton != null)
        {
            foreach (var tCall in Calls(tButton))
            {
                int tSame = FindAll<Component>().Count(t => t.GetType() == tCall.Item2.GetPersistentTarget(tCall.Item3).GetType());
                tOut.Append(tPath).Append(": press ").Append(Line(tCall, tSame > 1)).Append(Pressable(tCall) ? "" : " (can't be pressed now)").Append('\n');
            }
        }
        for (int i = 0; i < tNode.childCount; i++)
        {
            ShowTree(tNode.GetChild(i), tPath, tOut);
        }
    }

    /// <summary>
    /// Application.Quit: the components hear OnApplicationQuit, the prefs are written, the loop ends.
    /// </summary>
    static void QuitChk()
    {
        if (Application.quitRequested && !IsQuit)
        {
            IsQuit = true;
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    public static void Main(string[] args)
    {
        string tPrefs = "game.save";
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--prefs") tPrefs = args[i + 1];
        }
        Boot(tPrefs, "TitleScene", args.Contains("--test"));
        Console.WriteLine("Started TitleScene (PlayerPrefs in " + tPrefs + "). Commands: press, touch, hold, type, wait, back, show, quit.");
        string tLine;
        while (!IsQuit && (tLine = Console.ReadLine()) != null)
        {
            string tOut = Run(tLine);
            if (tOut != "") Console.Write(tOut.EndsWith("\n") ? tOut : tOut + "\n");
        }
        if (!IsQuit)
        {
            Application.Quit();
            QuitChk();
        }
    }
}
