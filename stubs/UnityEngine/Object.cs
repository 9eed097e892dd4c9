// Stand-in for Unity's UnityEngine.Object: names, the destroyed == null rule, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int sNextSerial;

        internal bool mDestroyed;
        internal int mSerial = ++sNextSerial; // creation order, used where "the last created" wins
        string mName = "";

        public virtual string name
        {
            get => mName;
            set => mName = value;
        }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object tObj) => ReferenceEquals(tObj, null) || tObj.mDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object tObj) => !IsNull(tObj);

        public override bool Equals(object tOther)
        {
            if (tOther == null) return IsNull(this);
            return tOther is Object tObj && this == tObj;
        }

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Destroy: the object goes away at the end of the current frame (Engine.Tick).
        public static void Destroy(Object tObj)
        {
            if (IsNull(tObj)) return;
            Engine.sToDestroy.Add(tObj);
        }

        // Only a root object (or a component on one) survives scene loads, as in Unity.
        public static void DontDestroyOnLoad(Object tObj)
        {
            GameObject tGo = tObj as GameObject ?? (tObj as Component)?.gameObject;
            if (IsNull(tGo)) return;
            if (tGo.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            tGo.mKeepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T tCopy = Instantiate(original);
            Transform tTransform = TransformOf(tCopy);
            tTransform.position = position;
            tTransform.rotation = rotation;
            return tCopy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T tCopy = Instantiate(original);
            TransformOf(tCopy).SetParent(parent, false);
            return tCopy;
        }

        static Transform TransformOf(Object tObj)
        {
            if (tObj is GameObject tGo) return tGo.transform;
            if (tObj is Component tComp) return tComp.transform;
            throw new ArgumentException("Only a GameObject or a Component can be placed.");
        }

        // Copies an asset (Material, Sprite, ...) shallowly, or a whole GameObject tree with its components.
        static Object Clone(Object tOriginal)
        {
            if (IsNull(tOriginal)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject tGo = tOriginal as GameObject ?? (tOriginal as Component)?.gameObject;
            if (tGo == null)
            {
                Object tCopy = (Object)tOriginal.MemberwiseClone();
                tCopy.mSerial = ++sNextSerial;
                tCopy.name = tOriginal.name + "(Clone)";
                return tCopy;
            }

            Dictionary<Object, Object> tMap = new Dictionary<Object, Object>();
            GameObject tRoot = CloneTree(tGo, tMap);
            foreach (KeyValuePair<Object, Object> tPair in tMap)
            {
                if (tPair.Key is Component tSource && !(tSource is Transform))
                {
                    CopyFields(tSource, tPair.Value, tSource.GetType(), tMap, 0);
                    if (tSource is Behaviour tBehaviour) ((Behaviour)tPair.Value).enabled = tBehaviour.enabled;
                }
            }
            tRoot.name = tGo.name + "(Clone)";
            return tOriginal is GameObject ? tRoot : tMap[tOriginal];
        }

        // Builds the copy of a tree (objects, components, local placement) and maps every original to its copy.
        static GameObject CloneTree(GameObject tSource, Dictionary<Object, Object> tMap)
        {
            GameObject tCopy = new GameObject(tSource.name);
            tCopy.tag = tSource.tag;
            tCopy.mActiveSelf = tSource.mActiveSelf;
            tCopy.transform.localPosition = tSource.transform.localPosition;
            tCopy.transform.localRotation = tSource.transform.localRotation;
            tCopy.transform.localScale = tSource.transform.localScale;
            tMap[tSource] = tCopy;
            tMap[tSource.transform] = tCopy.transform;

            foreach (Component tComp in tSource.mComponents)
            {
                if (tComp is Transform) continue;
                Component tNew = (Component)Activator.CreateInstance(tComp.GetType(), true);
                tCopy.Attach(tNew);
                tMap[tComp] = tNew;
            }
            foreach (Transform tChild in tSource.transform.mChildren)
            {
                GameObject tChildCopy = CloneTree(tChild.gameObject, tMap);
                tChildCopy.transform.mParent = tCopy.transform;
                tCopy.transform.mChildren.Add(tChildCopy.transform);
            }
            return tCopy;
        }

        // Copies the fields a component (or a [Serializable] class inside it) declares below the engine's base classes.
        static void CopyFields(object tSource, object tTarget, Type tType, Dictionary<Object, Object> tMap, int tDepth)
        {
            for (Type t = tType; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                // Unity's Instantiate copies only serialized fields. A private field without
                // SerializeField, or a field of a type Unity cannot serialize such as a
                // Dictionary, keeps in Unity's clone what the new component's initializers set.
                // This stub copies every declared instance field not marked NonSerialized and
                // shares such references with the original.
                foreach (FieldInfo tField in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (tField.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    tField.SetValue(tTarget, CopyValue(tField.GetValue(tSource), tMap, tDepth));
                }
            }
        }

        // Objects inside the copied tree become their copies; arrays, lists and [Serializable] classes are copied;
        // anything else (assets, outside objects, strings, numbers) is shared.
        static object CopyValue(object tValue, Dictionary<Object, Object> tMap, int tDepth)
        {
            // A null array, List or Serializable-class field stays null in this stub's copy.
            // Unity's serializer stores such fields as empty, so its clone gets an empty array or
            // list, or a new instance.
            if (tValue == null) return null;
            if (tValue is Object tObj) return tMap.TryGetValue(tObj, out Object tCopy) ? tCopy : tObj;
            Type tType = tValue.GetType();
            if (tType.IsValueType || tValue is string || tDepth > 10) return tValue;

            if (tValue is Array tArray && tArray.Rank == 1)
            {
                Array tNew = Array.CreateInstance(tType.GetElementType(), tArray.Length);
                for (int i = 0; i < tArray.Length; i++) tNew.SetValue(CopyValue(tArray.GetValue(i), tMap, tDepth + 1), i);
                return tNew;
            }
            if (tType.IsGenericType && tType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList tNew = (IList)Activator.CreateInstance(tType);
                foreach (object tItem in (IList)tValue) tNew.Add(CopyValue(tItem, tMap, tDepth + 1));
                return tNew;
            }
            if (tType.IsDefined(typeof(SerializableAttribute), false) && tType.Assembly != typeof(object).Assembly && !(tValue is Delegate))
            {
                object tNew = RuntimeHelpers.GetUninitializedObject(tType);
                CopyFields(tValue, tNew, tType, tMap, tDepth + 1);
                return tNew;
            }
            return tValue;
        }
    }
}
