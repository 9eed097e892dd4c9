using UnityEngine;

/// <summary>
/// Holds a group of audio sources for lookup by index.
/// </summary>
public class CAudioBundle : MonoBehaviour
{
    public AudioSource[] mArray;
}
