using UnityEngine;

/// <summary>
/// Saved fairy costume counts, one array per slot.
/// </summary>
[System.Serializable]
public class CFairyCosSaveData
{
    public CFairyCosData[] mCos_Cap;
    public CFairyCosData[] mCos_Wing;
    public CFairyCosData[] mCos_Stick;
}

[System.Serializable]
public class CFairyCosData
{
    public int mCurrentCount;
    public int mActiveCount;
}
