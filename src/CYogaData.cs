/*
 * Serializable data shapes: CYogaDataAns wraps an array of CYogaData records, each holding a title
 * string array, a trigger string and integer fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CYogaDataAns
{    
    public CYogaData[] Yoga;
    
}

[System.Serializable]
public class CYogaData
{
    public string[] title;
    public string trigger;
    public int Open0;
    public int Open1;
    public int Tab;
    public int Time;
    public int Account;
    public int Value;
    public int Type;
    public int Idle;
    public int Per;
}
