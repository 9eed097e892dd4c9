/*
 * Holds two arrays of costume entry UI references, a regular set and a cash set.
 */
using UnityEngine;
using UnityEngine.UI;
public class CCharCosPanel : MonoBehaviour
{
    public CCostumeData[] mCostumeData;
    public CCostumeData[] mCash_CostumeData;
}
