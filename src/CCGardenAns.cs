using UnityEngine;

/// <summary>
/// Root of the garden JSON table.
/// </summary>
[System.Serializable]
public class CCGardenAns
{
    public Garden[] garden;
}

[System.Serializable]
public class Garden
{
    public int Level;
    public int Exp;
    public int Type;
    public int Step;
    public float Breath;
}
