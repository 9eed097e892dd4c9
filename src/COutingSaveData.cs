using UnityEngine;

/// <summary>
/// Whether an outing is unlocked.
/// </summary>
[System.Serializable]
public class COutingSaveData
{
    public bool mIsOpen;
}
