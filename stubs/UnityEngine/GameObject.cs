// Stand-in for Unity's GameObject: name, tag, active state, components and their searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag that is not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";

        internal bool mActiveSelf = true;
        internal bool mIsPrefab;    // set on a prefab's root by Engine.MakePrefab
        internal bool mKeepOnLoad;  // DontDestroyOnLoad
        internal List<Component> mComponents = new List<Component>();
        readonly Transform mTransform;

        public GameObject() : this("New Game Object")
        {
        }

        // A new object is a live root of the current scene until it is parented.
        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            Attach(mTransform);
            Engine.sObjects.Add(this);
        }

        public Transform transform => mTransform;

        public GameObject gameObject => this;

        public bool activeSelf => mActiveSelf;

        public bool activeInHierarchy => mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);

        // A prefab (and everything under it) is never started or updated.
        internal bool IsPrefab => mTransform.root.gameObject.mIsPrefab;

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            // Unlike Unity, no OnEnable or OnDisable message is sent when the active state
            // changes.
            mActiveSelf = value;
            if (!value) Engine.StopInactiveRoutines();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent tRequire in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only m_Type0 is read, whereas Unity's RequireComponent adds each of the types it
                // names.
                if (GetComponent(tRequire.m_Type0) == null) AddComponent(tRequire.m_Type0);
            }
            Component tComp = (Component)Activator.CreateInstance(type, true);
            // Unity sends Awake and OnEnable at once to a script added to an active object; here
            // nothing runs until Engine.Tick calls Start.
            Attach(tComp);
            return tComp;
        }

        internal void Attach(Component tComp)
        {
            tComp.mGameObject = this;
            mComponents.Add(tComp);
            if (tComp is MonoBehaviour tBehaviour) Engine.sBehaviours.Add(tBehaviour);
        }

        public T GetComponent<T>()
        {
            foreach (Component tComp in mComponents)
            {
                if (tComp is T tFound) return tFound;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component tComp in mComponents)
            {
                if (type.IsInstanceOfType(tComp)) return tComp;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> tList = new List<T>();
            foreach (Component tComp in mComponents)
            {
                if (tComp is T tFound) tList.Add(tFound);
            }
            return tList.ToArray();
        }

        // Self first, then the children depth first; inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> tList = new List<T>();
            Collect(tList, includeInactive, true);
            return tList.Count > 0 ? tList[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> tList = new List<T>();
            Collect(tList, includeInactive, false);
            return tList.ToArray();
        }

        void Collect<T>(List<T> tList, bool tIncludeInactive, bool tFirstOnly)
        {
            if (!tIncludeInactive && !activeInHierarchy) return;
            foreach (Component tComp in mComponents)
            {
                if (tComp is T tFound)
                {
                    tList.Add(tFound);
                    if (tFirstOnly) return;
                }
            }
            foreach (Transform tChild in mTransform.mChildren)
            {
                tChild.gameObject.Collect(tList, tIncludeInactive, tFirstOnly);
                if (tFirstOnly && tList.Count > 0) return;
            }
        }
    }
}
