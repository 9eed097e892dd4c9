/*
 * Holds references to one album slot's title, icon, locked overlay and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CAlbum : MonoBehaviour
{
    public Text mpTitle;
    public Image mpIcon;
    public Image mpHold;
    public Button mpAlbumBtn;
}
