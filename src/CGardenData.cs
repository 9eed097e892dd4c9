/*
 * Holds inspector-set references to a get button, two hold images and their texts, with no
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;


public class CGardenData : MonoBehaviour
{
    public Button mpGetBtn;
    public Text mpGetBtnText;
    public Image mpBtnHold;
    public Text mpBtnHoldText;
    public Image mpHold;
    public Text mpHoldText;
}
