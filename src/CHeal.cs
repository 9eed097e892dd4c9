using UnityEngine;
using System;

/// <summary>
/// A pending reward. While one is non-null, touches on the water are allowed.
/// </summary>
[System.Serializable]
public class CHeal
{
    //exp 6 , medi 5, gold 4 , jewelry 1 , feather 2 , stone 3
    //type값에 따라 분류하여 이펙트 출력
    public string mType;
    public long mCount;
}
