// Stand-in for Unity's UnityEvent (UnityEngine.Events): the persistent calls a scene file holds on a button (target,
// method, arguments), run in order when the event is invoked; a call's exception is logged and the rest go on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        class PersistentCall
        {
            public Object mTarget;
            public MethodInfo mMethod;
            public object[] mArgs;
        }

        // Copied by Instantiate with the targets inside the copied tree remapped, as Unity does.
        [SerializeField] List<PersistentCall> mCalls = new List<PersistentCall>();

        // What the inspector does when a method is chosen for the event.
        public void AddPersistentListener(Object target, MethodInfo method, params object[] args)
        {
            mCalls.Add(new PersistentCall { mTarget = target, mMethod = method, mArgs = args });
        }

        public int GetPersistentEventCount() => mCalls.Count;

        public Object GetPersistentTarget(int index) => mCalls[index].mTarget;

        public string GetPersistentMethodName(int index) => mCalls[index].mMethod.Name;

        public object[] GetPersistentArguments(int index) => mCalls[index].mArgs;

        public void Invoke()
        {
            foreach (PersistentCall tCall in mCalls.ToArray())
            {
                try
                {
                    tCall.mMethod.Invoke(tCall.mTarget, BindingFlags.DoNotWrapExceptions, null, tCall.mArgs, null);
                }
                catch (Exception tEx)
                {
                    Engine.Report(tEx);
                }
            }
        }
    }
}
