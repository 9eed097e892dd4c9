// Stand-in for Unity's MonoBehaviour, Coroutine and WaitForSeconds: coroutines and Invoke on the Engine's frame clock.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;

        // Runs the routine up to its first yield now; the rest runs on the frame clock (see Engine.Tick).
        // On an inactive object Unity logs an error and starts nothing.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine tCoroutine = new Coroutine(this, routine);
            Engine.sRoutines.Add(tCoroutine);
            tCoroutine.Step();
            return tCoroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.mOwner == this) routine.mDone = true;
        }

        // Calls the named method of this component (any visibility, no arguments) after time seconds.
        public void Invoke(string methodName, float time)
        {
            if (Engine.FindMethod(GetType(), methodName, System.Type.EmptyTypes) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.Schedule(time, this, () => Engine.CallMethod(this, methodName));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    // A running routine: what it waits for (a frame, a time, or another routine) and whether it has ended.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal bool mDone;
        int mResumeFrame;
        double mResumeTime;
        Coroutine mWaitFor;

        internal Coroutine(MonoBehaviour tOwner, IEnumerator tRoutine)
        {
            mOwner = tOwner;
            mRoutine = tRoutine;
        }

        internal bool IsDue()
        {
            if (Engine.sFrame < mResumeFrame) return false;
            if (mWaitFor != null) return mWaitFor.mDone;
            return Engine.sTime + Engine.TimeEpsilon >= mResumeTime;
        }

        // Moves the routine to its next yield and notes what that yield waits for.
        internal void Step()
        {
            bool tMore;
            try
            {
                tMore = mRoutine.MoveNext();
            }
            catch (System.Exception tEx)
            {
                Engine.Report(tEx);
                tMore = false;
            }
            if (!tMore)
            {
                mDone = true;
                return;
            }
            object tYield = mRoutine.Current;
            mResumeFrame = Engine.sFrame + 1;
            mResumeTime = 0;
            mWaitFor = null;
            if (tYield is WaitForSeconds tWait)
            {
                mResumeTime = Engine.sTime + tWait.mSeconds;
            }
            else if (tYield is Coroutine tOther)
            {
                mWaitFor = tOther;
            }
            else if (tYield is IEnumerator tNested)
            {
                mWaitFor = mOwner.StartCoroutine(tNested);
            }
        }
    }
}
