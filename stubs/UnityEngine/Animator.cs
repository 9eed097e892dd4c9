// Stand-in for Unity's Animator: speed, the triggers set, and the clips' animation events as the scene declares them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        // Every trigger set, in order (not copied by Instantiate).
        [NonSerialized]
        public List<string> triggers = new List<string>();

        [Serializable]
        sealed class ClipEvent
        {
            public string mTrigger;
            public float mDelay;
            public string mMethod;
        }

        List<ClipEvent> mEvents = new List<ClipEvent>();

        // Declares that the clip started by trigger calls method (no arguments) on this object's scripts after
        // delay seconds of clip time, like an animation event.
        public void AddEvent(string trigger, float delay, string method) => mEvents.Add(new ClipEvent { mTrigger = trigger, mDelay = delay, mMethod = method });

        // An inactive animator plays nothing, so its events do not fire; speed stretches the clip (0 stops it).
        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (!gameObject.activeInHierarchy || speed <= 0) return;
            foreach (ClipEvent tEvent in mEvents)
            {
                if (tEvent.mTrigger != name) continue;
                string tMethod = tEvent.mMethod;
                Engine.Schedule(tEvent.mDelay / speed, this, () => FireEvent(tMethod));
            }
        }

        // Like SendMessage: every script on this object that has the method gets the call.
        void FireEvent(string tMethod)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour tBehaviour in GetComponents<MonoBehaviour>())
            {
                if (!tBehaviour.mDestroyed) Engine.CallMethod(tBehaviour, tMethod);
            }
        }
    }
}
