using UnityEngine;

/// <summary>
/// Saved character look. Each index points into the matching unlock array below.
/// </summary>
[System.Serializable]
public class CCharacter_CosSaveData
{
    //현재 착용중인 코스튬 번호 
    public int mCurrentCosIndex;
    public int mCurrentHairIndex;
    public int mCurrentMatIndex;

    //가지고 있는 코스튬 세이브 데이터들
    public CosData[] mCosData;
    public CosData[] mHairData;
    public CosData[] mMatData;

}

/// <summary>
/// Whether one costume piece is unlocked.
/// </summary>
[System.Serializable]
public class CosData
{
    public bool mIsOpen;
}
