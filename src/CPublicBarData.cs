/*
 * Bundles UI references for one bar row, assigned from outside. COutingPanel uses the title,
 * description, add text, button and hold image. The class has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPublicBarData : CMold
{
    public Text mpTitle;
    public Text mpDec;
    public Text mpDec2;
    public Text mpLevel;

    public Image mpIcon;
    public Button mpBtn;
    public Text mpAdd;
    public Text mpAccount;
    
    public Button mpGetBtn;
    public Text mpGetText;

    public Image mpProgressBar;
    public Text mpPer;

    public Image mpHold;
    public Text mpHoldText;

    public GameObject mpBtnImg;
    public GameObject mpCashIcon;
    public GameObject mpActivePanel;

    public GameObject mpCoolTime;
    public Text mpCoolTimeText;
    public Button mpSkillBtn;
    public Animator mpAni;
}
