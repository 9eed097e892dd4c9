using UnityEngine;


/// <summary>
/// Item drop table: shared odds fields and the list of items.
/// </summary>
[System.Serializable]
public class CItemDataAns
{
    public int totalPer;
    public int normalPer;

    public CItemData[] item;
}

[System.Serializable]
public class CItemData
{
    public string[] title;
    public int index;
    public string type;
    public int count;
    public int per;
    public int sp;
}
