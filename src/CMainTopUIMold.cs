/*
 * Drives the top bar of the main scene. Each frame it redraws the total heal text from the shared
 * unit list, unless mIsReSize is set, and fills the garden experience bar. The button handlers
 * play a sound, then open a popup or the music panel, or toggle the yoga mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMainTopUIMold : MonoBehaviour
{
    public CMainScene mpMainScene;
    
    public CTotalHeal mpTotalHeal;
    public GameObject mpGardeninfo;
    public Button mpGardenInfoBtn;
    
    public GameObject mpSetting;
    public GameObject mpChange;
    public GameObject mpQuest;
    public GameObject mpChange_;
    public GameObject mpMusic;
    public GameObject mpNew;
    public GameObject mpGardenNew;
    /// <summary>
    /// When true, Update leaves the total heal text unchanged.
    /// </summary>
    public bool mIsReSize;
    public Text mpGardenLevel;
    public Image mpExpBar;
    public CTopUISkillInfo mpTopUISkillInfo;
    
    
    void Update()
    {
        if(mIsReSize == false)
        {
            if(CGamePlayerMgr.GetInst().mTotalHealList != null && CGamePlayerMgr.GetInst().mTotalHealList.Length>0)
            {
                // Above the lowest unit, the text shows the current unit's count plus two digits
                // of the unit below it.
                if(CGamePlayerMgr.GetInst().mCurrentIndex != 0)
                {
                    // An empty top unit moves the display down one unit. The text is then written
                    // only if the index is still above 0, so a drop to 0 shows in the next frame.
                    if(CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex].mCount <= 0)
                    {
                        CGamePlayerMgr.GetInst().mCurrentIndex--;
                    }
                    if(CGamePlayerMgr.GetInst().mCurrentIndex > 0)
                    {
                        // The lower count is padded to three digits and cut to its first two:
                        // counts 12 and 345 show 12.34, while 12 and 5 show 12.00.
                        mpTotalHeal.mpTotalText.text = CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex].mCount + 
                        "."+CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex-1].mCount.ToString("000").Substring(0,2)+" "+CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex].mType;
                    }
                }
                else{
                    mpTotalHeal.mpTotalText.text = CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex].mCount + " "+CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex].mType;
                }
                
            }
        }
        
        if(CGamePlayerMgr.GetInst().mGarden != null)
        {
            // Levels start at 1 and index the garden table at level minus 1; a level beyond the
            // table's length keeps the bar full.
            if(CGamePlayerMgr.GetInst().mGarden.mLevel > CGamePlayerMgr.GetInst().mCGardenAns.garden.Length)
            {
                mpExpBar.fillAmount = 1.0f;
            }
            else{
                mpExpBar.fillAmount = (float)CGamePlayerMgr.GetInst().mGarden.mExp / CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel-1].Exp;
            }
            
        }
        
    }
    public void SetGardenLevel()
    {
        mpGardenLevel.text = "Lv. "+CGamePlayerMgr.GetInst().mGarden.mLevel;
    }
    public void OnClickbtn_Setting()
    {
        CEffectMgr.GetInst().Play(14);
        // Popup slots 0, 1 and 4 are used by the setting, garden and quest buttons; each slot is
        // opened before Create is called.
        mpMainScene.mpPopUpMold.Open();
        mpMainScene.mpPopUpMold.mpPopupArray[0].Open();
        mpMainScene.mpPopUpMold.mpPopupArray[0].Create();
    }
    public void OnClickbtn_Music()
    {
        CEffectMgr.GetInst().Play(14);
        mpMainScene.mpMuSicMold.Open();
        mpMainScene.mpMuSicMold.Create();
    }
    public void OnClickbtn_YogaChange()
    {
        CEffectMgr.GetInst().Play(5);
        // Flips the yoga mode between 0 and 1, showing mpChange_ only in mode 1; afterwards the
        // main panel applies the change.
        if(CGamePlayerMgr.GetInst().mYogaMode == 0)
        {
            CGamePlayerMgr.GetInst().mYogaMode = 1;
            mpChange_.SetActive(true);
        }
        else
        {
            CGamePlayerMgr.GetInst().mYogaMode = 0;
            mpChange_.SetActive(false);
        }
        mpMainScene.mpMainMold.mpMainPanel.YogaChange();
        
    }
    public void OnClickbtn_Garden()
    {
        CEffectMgr.GetInst().Play(14);
        mpMainScene.mpPopUpMold.Open();
        mpMainScene.mpPopUpMold.mpPopupArray[1].Open();
        mpMainScene.mpPopUpMold.mpPopupArray[1].Create();
    }
    public void OnClickbtn_Quest()
    {
        CEffectMgr.GetInst().Play(14);
        mpMainScene.mpPopUpMold.Open();
        mpMainScene.mpPopUpMold.mpPopupArray[4].Open();
        mpMainScene.mpPopUpMold.mpPopupArray[4].Create();
        
    }
}
