/*
 * Fills the pose clear popup with the pose's localized title, its Value in the experience label
 * and its icon by pose index. The box is shown only when tIsBox is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CYogaClearPanel : CMold
{
    public Text mpTitleText;
    public Text mpClearText;
    public Text mpOkBtnText;
    public Text mpExp;
    public int mIsBox;
    public GameObject mpBox;
    public Image mpPoseImg;
    public Sprite[] mYogaIcon;
    public override void Create(int tIndex, int tIsBox)
    {
        mIsBox = tIsBox;
        mpTitleText.text = CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[tIndex].title[CGamePlayerMgr.GetInst().mLanguageType];
        mpExp.text = "x "+ CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[tIndex].Value;
        mpPoseImg.sprite = mYogaIcon[tIndex];
        if(mIsBox == 0)
        {
            mpBox.SetActive(false);
        }
        else{
            mpBox.SetActive(true);
        }
    }
}
