/*
 * Toggles a row between its on and off objects, leaving exactly one active, and holds the row's
 * track index and title.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMusicList : MonoBehaviour
{
    public int mMuSic_Index;
    public GameObject mOn;
    public GameObject mOff;
    public Text mpTitle;
    public void _On()
    {
        mOn.SetActive(true);
        mOff.SetActive(false);
    }
    public void _Off()
    {
        mOn.SetActive(false);
        mOff.SetActive(true);
    }
}
