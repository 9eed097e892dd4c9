using UnityEngine;

/// <summary>
/// Root of the outing JSON table.
/// </summary>
[System.Serializable]
public class COutingDataAns
{
    public Outing[] outing;
      [System.Serializable]
public class Outing
{
    public string[] title;
    public int Open0;
    public int Open1;
}
}
