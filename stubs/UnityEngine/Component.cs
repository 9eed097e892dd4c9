// Stand-in for Unity's Component and Behaviour: the link to the GameObject, its searches, and enabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject => mGameObject;

        public Transform transform => mGameObject.transform;

        public string tag
        {
            get => mGameObject.tag;
            set => mGameObject.tag = value;
        }

        // A component's name is its GameObject's name.
        public override string name
        {
            get => mGameObject != null ? mGameObject.name : base.name;
            set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => mGameObject.GetComponent<T>();

        public Component GetComponent(Type type) => mGameObject.GetComponent(type);

        public T[] GetComponents<T>() => mGameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here enabled is a plain field, so setting it calls nothing, whereas Unity's enabled is a
        /// property whose change also calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }
}
