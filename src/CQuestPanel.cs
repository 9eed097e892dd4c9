/*
 * Shows quest progress rows and pays quest rewards. Each CQuestDataPanel holds one row's UI, and
 * row n shows quest table entry n and mQuestSaveData[n]. Create redraws each row and hides the
 * main scene's new-quest marker, which Close hides as well. Claiming a reward adds cash, resets or
 * advances the quest, reruns the quest system's checks, redraws the row and, outside test mode,
 * stores cash and quest data in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CQuestDataPanel : MonoBehaviour
{
    public Text mpTitle;
    public Image mpBar;
    public Text mpPar;
    public Button mpGetBtn;
    public Text mpGetText;
}

public class CQuestPanel : CMold
{
    public CPopUpMold mpPopUpMold;
    public CQuestDataPanel[] mpQuestDataPanel;

    public override void Close()
    {
        mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(false);
        base.Close();
    }

    public override void Create()
    {
        mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(false);
        for (int a = 0; a < mpQuestDataPanel.Length; a++)
        {
            SetQuestData(a);
        }
    }


    public void SetQuestData(int tIndex)
    {
        // The "-" in the title is replaced with the current target, and the bar fills by progress
        // over target; progress 3 with target 10 gives 0.3 and the text 3 / 10.
        mpQuestDataPanel[tIndex].mpTitle.text = CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].title[CGamePlayerMgr.GetInst().mLanguageType].Replace("-", CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue.ToString());
        mpQuestDataPanel[tIndex].mpBar.fillAmount = (float)CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mCurrentValue / CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue;
        mpQuestDataPanel[tIndex].mpGetText.text = CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].reward[0].ToString();
        mpQuestDataPanel[tIndex].mpPar.text = CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mCurrentValue +" / "+ CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue;
        // The get button stays enabled until mIsGet marks the reward as claimed.
        if(!CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet)
        {
            mpQuestDataPanel[tIndex].mpGetBtn.interactable = true;
        }
        else
        {
            mpQuestDataPanel[tIndex].mpGetBtn.interactable = false;
        }
    }

    public void OnClickbtn_GetReward(int tIndex)
    {
        CEffectMgr.GetInst().Play(5);
        CGamePlayerMgr.GetInst().mCash += CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].reward[0];
        // Quests 0, 1, 2, 7, 8, 9 and 11 restart from zero progress after a claim, while all
        // others keep their progress and move to a higher target.
        switch (tIndex)
        {
            case 0:
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mCurrentValue = 0;
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                break;
            case 1:
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mCurrentValue = 0;
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                break;
            case 2:
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mCurrentValue = 0;
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                break;
            case 7:
            case 8:
            case 9:
            case 11:
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mCurrentValue = 0;
                CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                break;
            default:
                // While value1 still has entries past mLevel, the next one becomes the target;
                // with value1 {5, 10, 20} and mLevel 0, the target becomes 10.
                if(CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].value1.Length - 1 > CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mLevel)
                {
                    CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mLevel += 1;
                    CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue = CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].value1[CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mLevel];
                    CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                }
                else
                {
                   
                    // Once value1 runs out, a nonzero mValue2 raises the target by that step on
                    // each claim, and a zero value marks the quest complete.
                    if(CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue2 != 0)
                    {
                        CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                        CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue += CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mValue2;
                    }
                    else
                    {
                        CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsGet = true;
                        CGamePlayerMgr.GetInst().mQuestSaveData[tIndex].mIsComPlete = true;
                    }

                }

                break;
        }

        // All five quest checks run after the save entry changes and before the row is redrawn.
        mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Meditation();
        mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Cos();
        mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Fairy();
        mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Garden();
        mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Yomi();

        SetQuestData(tIndex);

        if (!CGamePlayerMgr.GetInst().mIsTestMode)
        {
            // Cash is written only when it is not negative, and the quest data is stored as JSON
            // through JsonHelper.
            if (CGamePlayerMgr.GetInst().mCash >= 0)
            {
                PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
            }
            if(CGamePlayerMgr.GetInst().mQuestSaveData !=null)
            {
                PlayerPrefs.SetString("QuestSaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mQuestSaveData));
            }
        }
    }
}
