/*
 * Gathers every CMapData below it into the points that fairies claim.
 */
using UnityEngine;

public class CMap : MonoBehaviour
{
    public CMapData[] mMapDataArray;
    public void Create()
    {
        mMapDataArray = GetComponentsInChildren<CMapData>();
    }
}
