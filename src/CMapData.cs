/*
 * Map point that records whether a fairy has claimed it, and which fairy.
 */
using UnityEngine;

public class CMapData : MonoBehaviour
{
    public int mFairyIndex;
    public bool mIsFairy;
}
