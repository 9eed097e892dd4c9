/*
 * Serializable save state whose defaults describe a fresh entry: closed, mClear 2, indices zero,
 * both two-element price arrays zeroed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class CYogaSaveData
{    
    public bool mIsOpen = false;
    public int mClear = 2;
    public int mCurrentTap = 0;
    public int mIndex = 0;
    public int mOpenIndex = 0;
    public long[] mPrice = { 0, 0 };
    public long[] mOpenPrice = { 0, 0 };
}
