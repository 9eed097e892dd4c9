/*
 * Serializable unit record. mBuff defaults to 1, and mPrice starts as a two-element array.
 */
using UnityEngine;

[System.Serializable]
//단위 클래스

public class CUnit
{
    public bool mIsOpen;
    public bool mIsActive;
    public int mIndex;
    public int mLevel;
    public string mType;
    public long mCount;
    public int mBoxEventCount;
    public int mUpIndex;
    public int mCap;
    public int mStick;
    public int mWing;
    public float mBuff = 1f;
    public long[] mPrice = new long[2];
}
