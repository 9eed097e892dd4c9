/*
 * Holds references to one costume entry's UI: buy and equip buttons, labels, equipped marker,
 * locked and completed overlays, and bonus text.
 */
using UnityEngine;
using UnityEngine.UI;
public class CCostumeData : MonoBehaviour
{
    public Text mpBuyBtnText;
    public Image mpEquip;
    public Text mpEquipText;
    public Text mpCountText;
    public GameObject mpHold;
    public GameObject mpHoldBtn;
    public Text mpHoldText;
    public GameObject mpComplete;
    public Text mpCompleteText;
    public Button mpEquipBtn;
    public Button mpBuyBtn;
    public Text mpBonus;
}
