using UnityEngine;

/// <summary>
/// Saved jewel counts for normal and event jewels.
/// </summary>
[System.Serializable]
public class CJewelrySaveData //Serializable
{
    //보석 이벤트 얻을 때마다 +1
    public int mJewelryCount;
    public int mEvent_JewelryCount;

    [System.Serializable]
    public class CJewelryData
    {
        /// <summary>
        /// One count per normal jewel type, 10 types.
        /// </summary>
        public int[] mJewelry = new int[10]; //Serializable
    }
    public CJewelryData mJewelryData; //Serializable

    [System.Serializable]
    public class CEvent_JewelryData
    {
        /// <summary>
        /// One count per event jewel type, 14 types.
        /// </summary>
        public int[] mJewelry = new int[14]; //Serializable
    }
    public CEvent_JewelryData mEvent_JewelryData; //Serializable

    /// <summary>
    /// Readonly fields are skipped by Unity's serializer, so limits always come from code and never
    /// from save data.
    /// </summary>
    public readonly int mJewelryLimit = 50;
    public readonly int mEvent_JewelryLimit = 50;
}
