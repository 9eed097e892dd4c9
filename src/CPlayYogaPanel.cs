using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one yoga pose. The player has the pose's Time in seconds to tap the touch_yoga zone; each
/// tap goes into mYogaSaveData[mIndex].mCurrentTap, which starts empty every play, and
/// CYogaCharacter turns the count into the pose's motion and the clear marks. The play ends when the
/// time is up or the taps reach Tab. Filled to 40 % or more the pose clears: it earns its Value in
/// garden exp, counts quest Q_YogaClear and, Per times in 100, a reward box (CBoxPanel) after the
/// clear popup. Below 40 % it ends without reward. YogaExit gives back the main screen that
/// CMainMold.PlayYoga took away. The yoga skills 0-4, once the garden has opened them, add their
/// level's Value0 to the play: 0 taps to each touch, 1 seconds to the Time, 2 percent of Tab to the
/// taps a play starts with, 3 points to the box chance Per, 4 garden exp to a clear.
/// </summary>
public class CPlayYogaPanel : CMold
{
    public CMainMold mpMainMold;
    public CYogaCharacter mpYogaCharacter;
    public CYogaClearPanel mpYogaClearPanel;
    public CBoxPanel mpBoxPanel;

    // Clear marks set by CYogaCharacter.ChangeYoga: 0 filled to 40 % (kept through 69 %), 1 filled
    // to 70 %, 2 not yet.
    public GameObject[] mpClear;

    public Text mpTitle;
    public Image mpBar;
    public Text mpPer;
    public Text mpTime;
    public Animator mpBarAni;

    public int mIndex;

    private int mTime;
    private bool mIsPlay;
    private int mIsBox;
    private Coroutine co_YogaTimeStart;

    private ParticleSystem mpTouchParticle;
    private ParticleSystem mpCriticalParticle;

    /// <summary>
    /// Called by CMainMold.PlayYoga once the pose is paid for and this panel is active.
    /// </summary>
    public void PlayYoga(int tIndex)
    {
        mIndex = tIndex;
        mIsPlay = true;
        mIsBox = 0;
        mTime = CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Time + YogaSkill(1);

        mpYogaClearPanel.Close();
        mpBoxPanel.Close();
        mpTitle.text = CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].title[CGamePlayerMgr.GetInst().mLanguageType];

        // Every play starts from no taps (but skill 2's share of Tab), and mTapIndex from 0, so
        // BarAni fires at this play's 200th, 400th, ... tap.
        CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap = CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Tab * YogaSkill(2) / 100;
        mpYogaCharacter.mpPlayYogaPanel = this;
        mpYogaCharacter.mTapIndex = 0;

        mpClear[0].SetActive(false);
        mpClear[1].SetActive(false);
        mpClear[2].SetActive(true);

        // Type picks the front (0) or side (1) model.
        mpYogaCharacter.SetYoga(mIndex, CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Type);

        SetBar();
        SetTime();
        co_YogaTimeStart = StartCoroutine(YogaTime());
    }

    /// <summary>
    /// A touch on touch_yoga at tPos (world position), from CTouchEvent. Taps after the play has
    /// ended are ignored.
    /// </summary>
    public void AddTap(Vector2 tPos)
    {
        if (!mIsPlay)
        {
            return;
        }

        CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap += 1 + YogaSkill(0);

        // One burst, moved to each tap.
        if (mpTouchParticle == null)
        {
            mpTouchParticle = Instantiate(CPFMgr.GetInst().mpYogaTouchParticle, transform);
        }
        mpTouchParticle.transform.position = tPos;
        mpTouchParticle.Play();

        mpYogaCharacter.ChangeYoga();
        SetBar();

        if (CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap >= CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Tab)
        {
            YogaEnd();
        }
    }

    /// <summary>
    /// Called by CYogaCharacter.ChangeYoga each time another 200 taps round off the pose's motion:
    /// the bar flashes ("Bar") and the critical burst shows over the model.
    /// </summary>
    public void BarAni()
    {
        mpBarAni.SetTrigger("Bar");

        if (mpCriticalParticle == null)
        {
            mpCriticalParticle = Instantiate(CPFMgr.GetInst().mpYogaCriticalParticle, transform);
        }
        mpCriticalParticle.transform.position = mpYogaCharacter.transform.position;
        mpCriticalParticle.Play();
    }

    /// <summary>
    /// The clear popup's OK: on to the reward box when one was won, else back to the main screen.
    /// </summary>
    public void OnClickbtn_ClearOK()
    {
        mpYogaClearPanel.Close();
        if (mIsBox == 1)
        {
            mpBoxPanel.Open();
            mpBoxPanel.Create();
        }
        else
        {
            YogaExit();
        }
    }

    /// <summary>
    /// Undoes CMainMold.PlayYoga and the locks its callers took (CYogaPanel, CYogaStart and
    /// CUnityAds block the yoga list and the bar's fold button), shows the play's result in the yoga
    /// list and closes this panel. CBoxPanel calls it from its exit button.
    /// </summary>
    public void YogaExit()
    {
        mIsPlay = false;
        mpYogaClearPanel.Close();
        mpBoxPanel.Close();

        mpMainMold.mpMainScene.mpMainTopUIMold.mpTotalHeal.gameObject.SetActive(true);
        mpMainMold.mpMainScene.mpMainTopUIMold.mpGardeninfo.gameObject.SetActive(true);
        mpMainMold.mpMainScene.mpMainTopUIMold.mpChange.gameObject.SetActive(true);
        mpMainMold.mpMainScene.mpMainTopUIMold.mpQuest.gameObject.SetActive(true);
        mpMainMold.mpMainScene.mpMainTopUIMold.mpSetting.gameObject.SetActive(true);
        mpMainMold.mpMainScene.mpMainTopUIMold.mpMusic.gameObject.SetActive(true);

        // The same as CMainPanel.YogaChange for the current mode.
        if (CGamePlayerMgr.GetInst().mYogaMode == 1)
        {
            mpMainMold.mpMainPanel.mpRestCharacter.gameObject.SetActive(true);
            mpMainMold.mpMainPanel.mpRestCharacter.Create();
        }
        else
        {
            mpMainMold.mpMainPanel.mpCharacter.Open();
            mpMainMold.mpMainPanel.mpCharacter.Create();
            mpMainMold.mpMainPanel.mpTouchPanel.Open();
        }

        mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.mpNoTouchPanel.SetActive(false);
        mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomBtn.mpExitBtn.enabled = true;
        mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.SetYogaBarData(mIndex);

        gameObject.SetActive(false);
    }

    IEnumerator YogaTime()
    {
        while (mTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            mTime--;
            SetTime();
        }
        YogaEnd();
    }

    /// <summary>
    /// Ends the play. The result is read as ChangeYoga reads it, in tenths of Tab: 4 or more
    /// clears, 7 or more with the higher mark. mClear keeps the best mark reached (2 none, then 0,
    /// then 1).
    /// </summary>
    void YogaEnd()
    {
        mIsPlay = false;
        if (co_YogaTimeStart != null)
        {
            StopCoroutine(co_YogaTimeStart);
            co_YogaTimeStart = null;
        }

        float tRate = (float)CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap / CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Tab;
        int tBarIndex = (int)(tRate * 10);

        if (tBarIndex > 3)
        {
            int tClear = 0;
            if (tBarIndex > 6)
            {
                tClear = 1;
            }
            if (CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mClear == 2 || CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mClear < tClear)
            {
                CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mClear = tClear;
            }

            CGamePlayerMgr.GetInst().mGarden.mExp += CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Value + YogaSkill(4);
            if (mpMainMold.mpMainScene.mpCalculation.GardenLeveUpChk())
            {
                mpMainMold.mpMainScene.mpMainTopUIMold.mpGardenNew.SetActive(true);
            }
            mpMainMold.mpQuestSystem.Q_YogaClear();

            // Range's upper bound is excluded, so Per 30 wins on 0 to 29.
            if (Random.Range(0, 100) < CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Per + YogaSkill(3))
            {
                mIsBox = 1;
            }

            Save();
            StartCoroutine(ClearEvent());
        }
        else
        {
            Save();
            YogaExit();
        }
    }

    /// <summary>
    /// The model plays the whole pose once more, then the clear popup shows the pose, its exp and
    /// the box if one was won.
    /// </summary>
    IEnumerator ClearEvent()
    {
        yield return StartCoroutine(mpYogaCharacter.ClearEvent());
        mpYogaClearPanel.Open();
        mpYogaClearPanel.Create(mIndex, mIsBox);
    }

    /// <summary>
    /// Yoga skill tIndex's Value0 at its level, or 0 while it is locked.
    /// </summary>
    int YogaSkill(int tIndex)
    {
        CSkillSaveData tSkill = CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex];
        return tSkill.mIsOpen ? CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[tSkill.mLevel - 1].Value0 : 0;
    }

    void SetBar()
    {
        float tRate = (float)CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap / CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Tab;
        if (tRate > 1)
        {
            tRate = 1;
        }
        mpBar.fillAmount = tRate;
        mpPer.text = (tRate * 100).ToString("#0.00") + " %";
    }

    void SetTime()
    {
        mpTime.text = mpMainMold.mpMainScene.mpCalculation.TimeChange(mTime);
    }

    void Save()
    {
        // In test mode changes stay in memory, as everywhere else.
        if (!CGamePlayerMgr.GetInst().mIsTestMode)
        {
            PlayerPrefs.SetString("YogaSaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mYogaSaveData));
        }
    }
}
