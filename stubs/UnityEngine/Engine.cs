// Stand-in for Unity's player loop: the frame clock the start program and the tests drive (Tick, Reset, Roots, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const double TimeEpsilon = 0.0001;

        internal static List<GameObject> sObjects = new List<GameObject>();        // every live object, prefabs too, in creation order
        internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>(); // every live script, in creation order
        internal static List<Coroutine> sRoutines = new List<Coroutine>();
        internal static List<Timer> sTimers = new List<Timer>();                    // Invoke calls and animation events
        internal static List<Object> sToDestroy = new List<Object>();
        internal static int sFrame;
        internal static double sTime;

        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

        // Exceptions thrown by Start, Update, coroutines, Invoke and animation events (Unity logs them and goes on).
        public static List<Exception> Errors = new List<Exception>();

        internal sealed class Timer
        {
            public double mDue;
            public int mFrame;
            public Component mOwner;
            public Action mAction;
        }

        // One frame: Start on new components, Update, coroutines, due Invoke calls and animation events, then Destroy.
        public static void Tick(float dt)
        {
            sFrame++;
            sTime += dt;
            Time.deltaTime = dt;
            Time.time = (float)sTime;
            Time.frameCount = sFrame;

            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (!tBehaviour.mStarted && IsRunning(tBehaviour))
                {
                    tBehaviour.mStarted = true;
                    object tResult = CallMethod(tBehaviour, "Start");
                    if (tResult is IEnumerator tRoutine) tBehaviour.StartCoroutine(tRoutine);
                }
            }
            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (tBehaviour.mStarted && IsRunning(tBehaviour)) CallMethod(tBehaviour, "Update");
            }
            foreach (Coroutine tCoroutine in sRoutines.ToArray())
            {
                if (tCoroutine.mDone) continue;
                if (tCoroutine.mOwner.mDestroyed || !tCoroutine.mOwner.gameObject.activeInHierarchy) tCoroutine.mDone = true;
                else if (tCoroutine.IsDue()) tCoroutine.Step();
            }
            foreach (Timer tTimer in sTimers.ToArray())
            {
                if (sFrame > tTimer.mFrame && sTime + TimeEpsilon >= tTimer.mDue)
                {
                    sTimers.Remove(tTimer);
                    if (!tTimer.mOwner.mDestroyed) Run(tTimer.mAction);
                }
            }
            foreach (Object tObj in sToDestroy.ToArray()) DestroyNow(tObj);
            sToDestroy.Clear();
            Compact();
            Input.EndFrame();
        }

        // Forgets every object, scene, coroutine and timer; the clock goes back to 0. PlayerPrefs are kept.
        public static void Reset()
        {
            foreach (GameObject tGo in sObjects)
            {
                tGo.mDestroyed = true;
                foreach (Component tComp in tGo.mComponents) tComp.mDestroyed = true;
            }
            sObjects.Clear();
            sBehaviours.Clear();
            sRoutines.Clear();
            sTimers.Clear();
            sToDestroy.Clear();
            Errors.Clear();
            sFrame = 0;
            sTime = 0;
            Time.deltaTime = 0;
            Time.time = 0;
            Time.frameCount = 0;
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            Input.Reset();
            EventSystems.EventSystem.current = new EventSystems.EventSystem();
            Application.quitRequested = false;
        }

        // The scene's root objects now alive (DontDestroyOnLoad ones too), not prefabs.
        public static IEnumerable<GameObject> Roots => sObjects.Where(g => !g.mDestroyed && g.transform.parent == null && !g.mIsPrefab).ToList();

        // Calls method m (no arguments; OnApplicationPause gets true) on every script of every live scene object.
        public static void Broadcast(string m)
        {
            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (tBehaviour.mDestroyed || tBehaviour.gameObject.IsPrefab) continue;
                if (m == "OnApplicationPause")
                {
                    MethodInfo tMethod = FindMethod(tBehaviour.GetType(), m, new[] { typeof(bool) });
                    if (tMethod != null) Run(() => tMethod.Invoke(tBehaviour, BindingFlags.DoNotWrapExceptions, null, new object[] { true }, null));
                }
                else
                {
                    CallMethod(tBehaviour, m);
                }
            }
        }

        // Takes go and its subtree out of the scene: never started or updated, not in Roots; Instantiate copies it.
        public static void MakePrefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            go.mIsPrefab = true;
        }

        // Objects alive in the scene: active in the hierarchy, enabled, not prefabs.
        static bool IsRunning(MonoBehaviour tBehaviour) => !tBehaviour.mDestroyed && tBehaviour.enabled && tBehaviour.gameObject.activeInHierarchy && !tBehaviour.gameObject.IsPrefab;

        internal static void Schedule(float tDelay, Component tOwner, Action tAction) => sTimers.Add(new Timer { mDue = sTime + tDelay, mFrame = sFrame, mOwner = tOwner, mAction = tAction });

        // Calls a method with no arguments by name (any visibility, declared in the class or a base); null if it has none.
        internal static object CallMethod(MonoBehaviour tTarget, string tName)
        {
            MethodInfo tMethod = FindMethod(tTarget.GetType(), tName, Type.EmptyTypes);
            object tResult = null;
            if (tMethod != null) Run(() => tResult = tMethod.Invoke(tTarget, BindingFlags.DoNotWrapExceptions, null, null, null));
            return tResult;
        }

        internal static MethodInfo FindMethod(Type tType, string tName, Type[] tArgs)
        {
            (Type, string) tKey = (tType, tName + tArgs.Length);
            if (sMethods.TryGetValue(tKey, out MethodInfo tFound)) return tFound;
            for (Type t = tType; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                tFound = t.GetMethod(tName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, tArgs, null);
                if (tFound != null) break;
            }
            sMethods[tKey] = tFound;
            return tFound;
        }

        static void Run(Action tAction)
        {
            try
            {
                tAction();
            }
            catch (Exception tEx)
            {
                Report(tEx);
            }
        }

        internal static void Report(Exception tEx)
        {
            Errors.Add(tEx);
            Debug.LogException(tEx);
        }

        // A coroutine ends when its object is no longer active in the hierarchy, as in Unity.
        internal static void StopInactiveRoutines()
        {
            foreach (Coroutine tCoroutine in sRoutines)
            {
                if (tCoroutine.mOwner.mDestroyed || !tCoroutine.mOwner.gameObject.activeInHierarchy) tCoroutine.mDone = true;
            }
        }

        // Removes an object (with its subtree) or a component at once.
        internal static void DestroyNow(Object tObj)
        {
            if (tObj.mDestroyed) return;
            if (tObj is GameObject tGo)
            {
                if (tGo.transform.mParent != null) tGo.transform.mParent.mChildren.Remove(tGo.transform);
                tGo.transform.mParent = null;
                MarkDestroyed(tGo);
            }
            else if (tObj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            }
            else if (tObj is Component tComp)
            {
                tComp.gameObject.mComponents.Remove(tComp);
                tComp.mDestroyed = true;
            }
            else
            {
                tObj.mDestroyed = true;
            }
        }

        static void MarkDestroyed(GameObject tGo)
        {
            tGo.mDestroyed = true;
            foreach (Component tComp in tGo.mComponents) tComp.mDestroyed = true;
            foreach (Transform tChild in tGo.transform.mChildren) MarkDestroyed(tChild.gameObject);
        }

        // Drops destroyed objects, scripts and ended coroutines from the lists.
        internal static void Compact()
        {
            sObjects.RemoveAll(g => g.mDestroyed);
            sBehaviours.RemoveAll(b => b.mDestroyed);
            sRoutines.RemoveAll(c => c.mDone || c.mOwner.mDestroyed);
            sTimers.RemoveAll(t => t.mOwner.mDestroyed);
        }

        // SceneManager.LoadScene: every root not kept by DontDestroyOnLoad goes now.
        internal static void DestroyScene()
        {
            foreach (GameObject tRoot in Roots)
            {
                if (!tRoot.mKeepOnLoad) DestroyNow(tRoot);
            }
            Compact();
        }
    }
}
