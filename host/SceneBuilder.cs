// Builds scene objects the way Unity's scene and prefab files hold them: a GameObject tree with the game's
// components, then the inspector's part, filled by a reflection pass (Wire) from the tables in Scenes.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneBuilder
{
    public static readonly Assembly Game = typeof(CMold).Assembly;

    // What the wiring pass could not settle (a type held twice where one is wanted, a shared part it had to add).
    public static readonly List<string> Notes = new List<string>();

    /// <summary>
    /// A new object under tParent (a root when null) with the given components, active or not.
    /// </summary>
    public static GameObject Node(string tName, Transform tParent, bool tActive, params Type[] tTypes)
    {
        GameObject tGo = new GameObject(tName);
        if (tParent != null) tGo.transform.SetParent(tParent, false);
        foreach (Type tType in tTypes)
        {
            tGo.AddComponent(tType);
        }
        tGo.SetActive(tActive);
        return tGo;
    }

    // An object's name from its class: CMainPanel -> MainPanel.
    public static string Label(Type tType)
    {
        string tName = tType.Name;
        return tName.Length > 1 && tName[0] == 'C' && char.IsUpper(tName[1]) ? tName.Substring(1) : tName;
    }

    public static T Add<T>(Transform tParent, string tName = null, bool tActive = true) where T : Component
    {
        return Node(tName ?? Label(typeof(T)), tParent, tActive, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Declares the clips' animation events of every component listed in Scenes.Events, on the animator of its own
    /// object (added when missing); an object whose clip plays by itself ("Play") gets a ClipOnStart.
    /// </summary>
    public static void AddEvents(GameObject tRoot)
    {
        foreach (MonoBehaviour tComp in tRoot.GetComponentsInChildren<MonoBehaviour>(true))
        {
            foreach (var tEvent in Scenes.Events.Where(e => e.mClass == tComp.GetType().Name))
            {
                Animator tAnimator = tComp.GetComponent<Animator>() ?? tComp.gameObject.AddComponent<Animator>();
                tAnimator.AddEvent(tEvent.mTrigger, tEvent.mDelay, tEvent.mMethod);
                if (tEvent.mTrigger == ClipOnStart.Trigger && tComp.GetComponent<ClipOnStart>() == null) tComp.gameObject.AddComponent<ClipOnStart>();
            }
        }
    }

    /// <summary>
    /// The inspector's part: every serialized field of the game's components still null is filled as the scene
    /// file would (see Scenes.cs), then the handlers are hooked to their buttons (Scenes.Buttons). In a scene, a
    /// field naming a game component held once gets that one; inside a prefab such links stay null, as the code
    /// sets them after Instantiate.
    /// </summary>
    public static void Wire(IEnumerable<GameObject> tRoots, bool tIsScene)
    {
        new Wiring { mIsScene = tIsScene }.Run(tRoots.ToList());
    }

    sealed class Wiring
    {
        public bool mIsScene;
        readonly List<Component> mScene = new List<Component>();
        readonly HashSet<GameObject> mPrefabs = new HashSet<GameObject>();
        readonly Queue<Component> mQueue = new Queue<Component>();
        readonly List<Component> mGame = new List<Component>();

        public void Run(List<GameObject> tRoots)
        {
            foreach (GameObject tRoot in tRoots)
            {
                foreach (Component tComp in tRoot.GetComponentsInChildren<Component>(true)) Register(tComp);
            }
            int tNotes = Notes.Count;
            while (mQueue.Count > 0) WireOne(mQueue.Dequeue());
            foreach (Component tComp in mGame) Hook(tComp);
            foreach (string tNote in Notes.Skip(tNotes)) Debug.LogWarning("Scene: " + tNote);
        }

        void Register(Component tComp)
        {
            if (mIsScene && !InPrefab(tComp)) mScene.Add(tComp);
            if (tComp.GetType().Assembly == Game)
            {
                mQueue.Enqueue(tComp);
                mGame.Add(tComp);
            }
        }

        // The handlers of tComp's class in Scenes.Buttons, each added to its button's click (or finger down / up).
        static void Hook(Component tComp)
        {
            foreach (KeyValuePair<string, string> tEntry in Scenes.Buttons)
            {
                string[] tKey = tEntry.Key.Split(' ');
                if (tKey[0].Substring(0, tKey[0].IndexOf('.')) != tComp.GetType().Name) continue;
                string tPath = tEntry.Value;
                EventTriggerType? tFinger = null;
                if (tPath.Contains(' '))
                {
                    tFinger = Enum.Parse<EventTriggerType>(tPath.Substring(0, tPath.IndexOf(' ')));
                    tPath = tPath.Substring(tPath.IndexOf(' ') + 1);
                }
                object[] tArgs = tKey.Skip(1).Select(a => (object)int.Parse(a)).ToArray();
                string tName = tKey[0].Substring(tKey[0].IndexOf('.') + 1);
                int tCount = tArgs.Length > 0 || tPath.Contains("[i") ? 1 : 0;
                MethodInfo tMethod = tComp.GetType().GetMethods().Single(m => m.Name == tName && m.GetParameters().Length == tCount);
                string[] tSteps = tPath.TrimEnd('/').Split('.', StringSplitOptions.RemoveEmptyEntries);
                foreach ((object mAt, object[] mArgs) in Walk(tComp, tSteps, 0, tArgs))
                {
                    GameObject tGo = mAt as GameObject ?? (mAt as Component)?.gameObject;
                    if (tGo == null)
                    {
                        Notes.Add(tEntry.Key + ": no object at " + tPath);
                        continue;
                    }
                    Button tButton = tPath.EndsWith("/") || tPath == "" ? Node(tName + string.Concat(mArgs), tGo.transform, true, typeof(Button)).GetComponent<Button>()
                        : mAt as Button ?? tGo.GetComponent<Button>() ?? tGo.AddComponent<Button>();
                    UnityEvent tEvent = tButton.onClick;
                    if (tFinger != null)
                    {
                        EventTrigger tTrigger = tGo.GetComponent<EventTrigger>() ?? tGo.AddComponent<EventTrigger>();
                        EventTrigger.Entry tOn = new EventTrigger.Entry { eventID = tFinger.Value };
                        tTrigger.triggers.Add(tOn);
                        tEvent = tOn.callback;
                    }
                    tEvent.AddPersistentListener(tComp, tMethod, mArgs);
                }
            }
        }

        // The objects a path of fields leads to from tAt, each with the arguments its button calls with.
        static IEnumerable<(object, object[])> Walk(object tAt, string[] tSteps, int tStep, object[] tArgs)
        {
            if (tStep == tSteps.Length || tAt == null)
            {
                yield return (tAt, tArgs);
                yield break;
            }
            string tName = tSteps[tStep].Split('[')[0];
            string tIndex = tSteps[tStep].Contains('[') ? tSteps[tStep].Split('[')[1].TrimEnd(']') : null;
            FieldInfo tField = tAt.GetType().GetField(tName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type tType = Game.GetType(tName);
            object tValue = tField != null ? tField.GetValue(tAt)
                : ((Component)tAt).GetComponentsInChildren<Component>(true).Where(c => tType.IsInstanceOfType(c)).ToArray();
            int tFixed = 0;
            if (tIndex == null || int.TryParse(tIndex, out tFixed))
            {
                if (tIndex != null) tValue = ((Array)tValue).GetValue(tFixed);
                foreach (var tFound in Walk(tValue, tSteps, tStep + 1, tArgs)) yield return tFound;
                yield break;
            }
            // "i", "i+d" or "i-d": element k is called with k - d; "*": every element, with the arguments as they are.
            int tShift = tIndex.Length > 1 ? int.Parse(tIndex.Substring(1)) : 0;
            Array tArray = (Array)tValue;
            for (int k = Math.Max(0, tShift); k < tArray.Length; k++)
            {
                object[] tWith = tIndex == "*" ? tArgs : new object[] { k - tShift };
                foreach (var tFound in Walk(tArray.GetValue(k), tSteps, tStep + 1, tWith)) yield return tFound;
            }
        }

        bool InPrefab(Component tComp)
        {
            return mPrefabs.Contains(tComp.transform.root.gameObject);
        }

        void WireOne(Component tComp)
        {
            for (Type tType = tComp.GetType(); tType != null && tType.Assembly == Game; tType = tType.BaseType)
            {
                foreach (FieldInfo tField in tType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Fill(tComp, tField);
                }
            }
        }

        void Fill(Component tComp, FieldInfo tField)
        {
            bool tSerialized = tField.IsPublic || tField.IsDefined(typeof(SerializeField), false);
            if (!tSerialized || tField.IsInitOnly || tField.IsNotSerialized || tField.GetValue(tComp) != null) return;
            string tKey = Key(tComp, tField.Name);
            if (Scenes.Skip.Contains(tKey)) return;
            object tValue = tField.FieldType.IsArray ? MakeArray(tComp, tField, tKey) : Make(tField.FieldType, tComp, tField.Name, tKey, -1);
            if (tValue != null) tField.SetValue(tComp, tValue);
            if (Scenes.Covers.Contains(tKey)) ((tValue as Component)?.gameObject ?? (GameObject)tValue).AddComponent<Cover>();
        }

        // Where a new child for the field goes: under the object of the field Scenes.Under names (the same element
        // when both are arrays), filled first if need be; else under the owner.
        Transform Parent(Component tOwner, string tKey, int tIndex)
        {
            if (!Scenes.Under.TryGetValue(tKey, out string tName)) return tOwner.transform;
            if (tName.EndsWith("]"))
            {
                tIndex = int.Parse(tName.Substring(tName.IndexOf('[') + 1).TrimEnd(']'));
                tName = tName.Substring(0, tName.IndexOf('['));
            }
            FieldInfo tField = tOwner.GetType().GetField(tName);
            if (tField == null) return tOwner.transform;
            Fill(tOwner, tField);
            object tValue = tField.GetValue(tOwner);
            if (tValue is Array tArray) tValue = tIndex >= 0 && tIndex < tArray.Length ? tArray.GetValue(tIndex) : null;
            return (tValue as Component)?.transform ?? (tValue as GameObject)?.transform ?? tOwner.transform;
        }

        // The table key of a field: "ObjectName.field" when a table has it (one of several like parts), else "Class.field"
        // of the class or the base class that declares it.
        static string Key(Component tComp, string tField)
        {
            if (Known(tComp.gameObject.name + "." + tField)) return tComp.gameObject.name + "." + tField;
            for (Type tType = tComp.GetType(); tType != null && tType.Assembly == Game; tType = tType.BaseType)
            {
                if (Known(tType.Name + "." + tField)) return tType.Name + "." + tField;
            }
            return tComp.GetType().Name + "." + tField;
        }

        static bool Known(string tKey)
        {
            return Scenes.Lengths.ContainsKey(tKey) || Scenes.Skip.Contains(tKey) || Scenes.Off.Contains(tKey) || Scenes.Off.Contains(tKey + "+")
                || Scenes.Prefabs.Contains(tKey) || Scenes.Empty.Contains(tKey) || Scenes.Under.ContainsKey(tKey);
        }

        object MakeArray(Component tOwner, FieldInfo tField, string tKey)
        {
            Type tElement = tField.FieldType.GetElementType();
            int tLength = Scenes.Lengths.TryGetValue(tKey, out Func<int> tCount) ? tCount() : 0;
            Array tArray = Array.CreateInstance(tElement, tLength);
            if (Scenes.Empty.Contains(tKey) || tElement.IsValueType) return tArray;
            for (int i = 0; i < tLength; i++)
            {
                tArray.SetValue(Make(tElement, tOwner, tField.Name + i, tKey, i), i);
            }
            return tArray;
        }

        // The value a scene file would hold for one field (or array element, tIndex >= 0).
        object Make(Type tType, Component tOwner, string tName, string tKey, int tIndex)
        {
            bool tActive = !(Scenes.Off.Contains(tKey) || (tIndex > 0 && Scenes.Off.Contains(tKey + "+")));
            if (tType.Assembly == Game && typeof(Component).IsAssignableFrom(tType))
            {
                if (Scenes.Prefabs.Contains(tKey))
                {
                    Component tPrefab = Child(tType, tOwner.transform, tName, true);
                    Engine.MakePrefab(tPrefab.gameObject);
                    mPrefabs.Add(tPrefab.gameObject);
                    return tPrefab;
                }
                return Scenes.PerOwner.Contains(tType) ? Child(tType, Parent(tOwner, tKey, tIndex), tName, tActive) : Shared(tType, tOwner, tKey);
            }
            if (tType == typeof(GameObject)) return Child(null, Parent(tOwner, tKey, tIndex), tName, tActive).gameObject;
            if (tType == typeof(Transform)) return Child(null, Parent(tOwner, tKey, tIndex), tName, tActive).transform;
            if (tType == typeof(Animator) && Scenes.Events.Any(e => e.mClass == tOwner.GetType().Name)) return tOwner.GetComponent<Animator>();
            if (typeof(Component).IsAssignableFrom(tType)) return Child(tType, Parent(tOwner, tKey, tIndex), tName, tActive);
            if (typeof(UnityEngine.Object).IsAssignableFrom(tType))
            {
                UnityEngine.Object tAsset = (UnityEngine.Object)Activator.CreateInstance(tType, true);
                tAsset.name = tName;
                return tAsset;
            }
            if (tType == typeof(string)) return "";
            if (tType.IsGenericType && tType.GetGenericTypeDefinition() == typeof(List<>) && Serializable(tType.GetGenericArguments()[0])) return Activator.CreateInstance(tType);
            if (tType.IsClass && tType.IsSerializable && tType.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(tType);
            return null;
        }

        static bool Serializable(Type tType)
        {
            return tType.IsPrimitive || tType == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(tType) || tType.IsSerializable;
        }

        Component Child(Type tType, Transform tParent, string tName, bool tActive)
        {
            GameObject tGo = Node(tName, tParent, tActive);
            if (tType == null) return tGo.transform;
            Component tComp = tGo.AddComponent(tType);
            if (tComp.GetType().Assembly == Game) AddEvents(tGo);
            Register(tComp);
            return tComp;
        }

        // The one object of the type in the scene; when the tree has none it is added where Scenes.Place says.
        Component Shared(Type tType, Component tOwner, string tKey)
        {
            if (!mIsScene || InPrefab(tOwner)) return null;
            List<Component> tFound = mScene.Where(c => tType.IsInstanceOfType(c) && !InPrefab(c)).ToList();
            if (tFound.Count == 1) return tFound[0];
            if (tFound.Count > 1)
            {
                Notes.Add(tKey + ": " + tFound.Count + " objects of " + tType.Name + ", left empty");
                return null;
            }
            Transform tParent = Scenes.Place(tType) ?? tOwner.transform;
            Notes.Add(tKey + ": no " + tType.Name + " in the tree, added under " + tParent.gameObject.name);
            return Child(tType, tParent, Label(tType), true);
        }
    }
}

/// <summary>
/// Plays an object's default clip when it starts, as Unity's Animator does with its entry state: the clip is
/// declared as the trigger "Play" (Scenes.Events), so its events (e.g. the end-of-effect Destroy) fire.
/// </summary>
public class ClipOnStart : MonoBehaviour
{
    public const string Trigger = "Play";

    void Start()
    {
        GetComponent<Animator>().SetTrigger(Trigger);
    }
}

/// <summary>
/// A cover: a locked row's image (Scenes.Covers), or a layer over the screen (a popup, the prologue, the tutorial),
/// drawn over the buttons that come before it, which takes the finger while it is shown.
/// </summary>
public class Cover : MonoBehaviour
{
    public static bool Over(Button tButton)
    {
        for (Transform t = tButton.transform; t.parent != null; t = t.parent)
        {
            bool tAfter = false;
            for (int i = 0; i < t.parent.childCount; i++)
            {
                Transform tSibling = t.parent.GetChild(i);
                if (tAfter && tSibling.gameObject.activeSelf && tSibling.GetComponent<Cover>() != null) return true;
                tAfter |= tSibling == t;
            }
        }
        return false;
    }
}
