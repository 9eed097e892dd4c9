using UnityEngine;

/// <summary>
/// Breathing timings loaded from JSON.
/// </summary>
[System.Serializable]
public class CBreath
{
    public float Inhalation;
    public float Exhalation;
}
