using UnityEngine;

/// <summary>
/// Saved garden state; its arrays are indexed per flower or event kind.
/// </summary>
[System.Serializable]
public class CGarden
{
    public int mLevel;
    public int mExp;

    //채집잡 5종류
    public int[] mEventCat;

    //꽃의 유무
    public bool[] mIsOpen;
    //꽃의 성장 단계(5단계)
    public int[] mStep;

    //황금 꽃순이
    public int[] mGoldHeartcnt;
}
