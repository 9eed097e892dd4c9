using UnityEngine;

/// <summary>
/// Root of the fairy JSON table.
/// </summary>
[System.Serializable]
public class CFairyDataAns
{
    public CFairyData[] Fairy;
}

[System.Serializable]
public class CFairyData
{
    public string[] title;
    public int Open;
    public int Index;
    public int Value;
    public string[] Script;
}
