/*
 * Holds arrays of hair and costume GameObjects for the character.
 */
using UnityEngine;

public class CCharacter_Cos : MonoBehaviour
{
    public GameObject[] mpHairArray;
    public GameObject[] mpCosArray;
}
