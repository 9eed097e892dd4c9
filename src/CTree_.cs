using UnityEngine;

/// <summary>
/// One growth stage of a CTree. mCount is the number of gold hearts grown so far, shown as the
/// first mCount entries of mGoldHeartArray; mCool is the seconds left until the next one grows.
/// </summary>
public class CTree_ : MonoBehaviour
{
    public int mCount;
    // A new stage waits the full 300 s before its first heart, like every later one.
    public int mCool = 300;
    public CGoldHeart[] mGoldHeartArray;
}
