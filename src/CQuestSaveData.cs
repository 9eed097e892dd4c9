/*
 * Serializable progress of one quest. mIsGet starts true and the other fields start at their
 * defaults.
 */
using UnityEngine;
using System;
[Serializable]
public class CQuestSaveData
{
    public int mLevel;
    public int mCurrentValue;
    public int mValue;
    public int mValue2;
    public bool mIsComPlete;
    public bool mIsGet = true;
}
