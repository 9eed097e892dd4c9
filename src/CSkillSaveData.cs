/*
 * Serializable saved state of one skill: open and active flags, level and timers.
 */
using UnityEngine;


[System.Serializable]
public class CSkillSaveData
{
    public bool mIsOpen;
    public bool mIsActive;
    public int mLevel;
    public int mCoolTime;
    public int mTime;
}
