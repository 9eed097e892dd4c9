/*
 * Settings popup with three tab panels covering language and sound toggles and the breathing-time
 * setup. The Bgm, Effect and Speechbubble toggle states live in PlayerPrefs as 1 or 0. Each
 * handler flips its key, tells the matching manager, then re-reads the key to show the On or Off
 * object. Breath times are edited in two steps that share mTemp_Inhalation and mTemp_Exhalation:
 * the Next step validates inhalation, and the OK step validates exhalation and only then writes
 * both to mBreath. The allowed total comes from the garden level: 12 at level 1, otherwise the
 * Breath of garden row level - 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsettingPanel : CMold
{
    public CPopUpMold mpPopUpMold;

    //탭
    public GameObject[] mpPanel;         //0 : 환경설정창, 1: 명상창, 2 : 도우미적

    public GameObject[] mpBtnOn;        //Tap_btn OnImage 배열


    //언어설정 관련

    public Text Breath1;
    public Text Breath2;

    public Text[] mpSettingText;

    //명상설정 관련

    public Text[] mpMeditationText;



    public Animator mpBreathAni;

    /// <summary>
    /// Tracks whether the input animation is open (1) or closed (0). Every trigger is guarded by
    /// this value, so "Open" and "Close" fire once per change rather than on each call or frame.
    /// </summary>
    public int mBreathType = 0; // 0 : 들숨, 1 : 날숨

    public InputField mpInputField;

    public GameObject mpBreathPanel;

    public Button mpBreatOkhBtn;
    public Button mpBreathNextBtn;

    /// <summary>
    /// Working copies for the two-step entry. Setting_MeditationPanel loads them from mBreath, and
    /// only OnClickbtn_InputOK writes them back.
    /// </summary>
    public float mTemp_Inhalation;
    public float mTemp_Exhalation;

    public Text mpMaxBreath;

    public Text mpBreath_input_Ex;

    //테스트 관련
    public Button mpTestBtn;

    public Text BreathTitle;

    //bgm 관련
    public GameObject mpBgmOn;
    public GameObject mpBgmOff;
    public Text mpBgmText;

    //Effect관련
    public GameObject mpEffectOn;
    public GameObject mpEffectOff;
    public Text mpEffectText;

    public GameObject mpSpeechbubbleOn;
    public GameObject mpSpeechbubbleOff;
    public Text mpSpeechbubbleText;

    //TutoMold
    public Text mpTutoText;



    //iap
    public GameObject mpRestorePurchase;

    /// <summary>
    /// Focusing the input field opens the animation the same way Onclickbtn_input does. The
    /// mBreathType check stops it from re-triggering every frame while the field keeps focus.
    /// </summary>
    public void Update()
    {
        if(mpBreathAni.gameObject.activeInHierarchy && mpInputField.isFocused && mBreathType==0)
        {
            mBreathType = 1;
            mpBreathAni.SetTrigger("Open");
        }
    }

    public void RestorePurchase()
    {
        mpPopUpMold.mpMainScene.mpUnityIAP.RestorePurchase();
    }

    public void OnClickbtn_Tuto()
    {
        mpPopUpMold.mpMainScene.mpTutoMold.Open();
        mpPopUpMold.mpMainScene.mpTutoMold.Create();
    }

    public override void Create()
    {
        // The restore-purchases button is shown only on iPhone builds.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mpRestorePurchase.SetActive(true);
        }
        else
        {
            mpRestorePurchase.SetActive(false);
        }

        SetLanguage();
        Setting_MeditationPanel();

        if(CGamePlayerMgr.GetInst().mIsTestMode)
        {
            mpTestBtn.gameObject.SetActive(true);
        }
        else
        {
            mpTestBtn.gameObject.SetActive(false);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a toggle that was never saved shows
        // as Off.
        if(PlayerPrefs.GetInt("Bgm") == 1)
        {
            mpBgmOn.SetActive(true);
            mpBgmOff.SetActive(false);
        }
        else
        {
            mpBgmOn.SetActive(false);
            mpBgmOff.SetActive(true);
        }

        if(PlayerPrefs.GetInt("Effect") == 1)
        {
            mpEffectOn.SetActive(true);
            mpEffectOff.SetActive(false);
        }
        else
        {
            mpEffectOn.SetActive(false);
            mpEffectOff.SetActive(true);
        }

        if(PlayerPrefs.GetInt("Speechbubble") == 1)
        {
            mpSpeechbubbleOn.SetActive(true);
            mpSpeechbubbleOff.SetActive(false);
        }
        else
        {
            mpSpeechbubbleOn.SetActive(false);
            mpSpeechbubbleOff.SetActive(true);
        }
    }


    public void OnClickbtn_Speechbubble()
    {
        
        // The value is flipped first, and the block below re-reads the stored value so the On/Off
        // objects match what was saved. Turning bubbles off stops events on both the active and
        // the resting character, and turning them on starts both.
        if(PlayerPrefs.GetInt("Speechbubble") == 1)
        {
            PlayerPrefs.SetInt("Speechbubble", 0);
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.mpSpeechbubble.StopEvent();
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpRestCharacter.mpSpeechbubble.StopEvent();
        }
        else
        {
            PlayerPrefs.SetInt("Speechbubble", 1);
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.mpSpeechbubble.StartEvent();
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpRestCharacter.mpSpeechbubble.StartEvent();
        }

        if (PlayerPrefs.GetInt("Speechbubble") == 1)
        {
            mpSpeechbubbleOn.SetActive(true);
            mpSpeechbubbleOff.SetActive(false);
        }
        else
        {
            mpSpeechbubbleOn.SetActive(false);
            mpSpeechbubbleOff.SetActive(true);
        }
    }


    public void OnClickbtn_Effect()
    {
        // Same flip-then-display pattern as the speech bubble toggle, with CEffectMgr switched on
        // or off.
        if (PlayerPrefs.GetInt("Effect") == 1)
        {
            PlayerPrefs.SetInt("Effect", 0);
            CEffectMgr.GetInst().DoSoundOff();
        }
        else
        {
            PlayerPrefs.SetInt("Effect", 1);
            CEffectMgr.GetInst().DoSoundOn();
        }

        if (PlayerPrefs.GetInt("Effect") == 1)
        {
            mpEffectOn.SetActive(true);
            mpEffectOff.SetActive(false);
        }
        else
        {
            mpEffectOn.SetActive(false);
            mpEffectOff.SetActive(true);
        }
    }

    public void OnClickbtn_Bgm()
    {
        if (PlayerPrefs.GetInt("Bgm") == 1)
        {
            PlayerPrefs.SetInt("Bgm", 0);
            CBgmMgr.GetInst().DoSoundOff();
        }
        else
        {
            PlayerPrefs.SetInt("Bgm", 1);
            CBgmMgr.GetInst().DoSoundOn();
        }

        if (PlayerPrefs.GetInt("Bgm") == 1)
        {
            mpBgmOn.SetActive(true);
            mpBgmOff.SetActive(false);
        }
        else
        {
            mpBgmOn.SetActive(false);
            mpBgmOff.SetActive(true);
        }
    }

    /// <summary>
    /// mpSettingText[i] takes Data[i] by position, so the array order must follow the language
    /// table. Entries 5, 6 and 11 to 14 also feed dedicated texts, and other methods read 4 and 7
    /// to 10, so each language row needs at least 15 entries.
    /// </summary>
    public void SetLanguage()
    {
        for(int i= 0; i<mpSettingText.Length; i++)
        {
            mpSettingText[i].text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[i];
        }

        Breath1.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[5];
        Breath2.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[6];

        mpBgmText.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[11];
        mpEffectText.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[12];
        mpSpeechbubbleText.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[14];
        mpTutoText.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[13];
    }

    public void Onclickbtn_Korean()
    {

        CEffectMgr.GetInst().Play((int)ESOUND_NAME.touch);
        // Language 0 or 1 is stored under "LanguageType" so it persists. This popup and both
        // bottom UI parts are then redrawn in the new language.
        CGamePlayerMgr.GetInst().mLanguageType = 0;

        PlayerPrefs.SetInt("LanguageType", CGamePlayerMgr.GetInst().mLanguageType);
        SetLanguage();
        Setting_MeditationPanel();
        mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomBtn.Refresh();
        mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.Refresh();
           
    }

    public void Onclickbtn_English()
    {
        CEffectMgr.GetInst().Play((int)ESOUND_NAME.touch);
        CGamePlayerMgr.GetInst().mLanguageType = 1;

        PlayerPrefs.SetInt("LanguageType", CGamePlayerMgr.GetInst().mLanguageType);
        SetLanguage();
        Setting_MeditationPanel();
        mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomBtn.Refresh();
        mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.Refresh();
    }

    //type 지정된 패널 ON/OFF
    public void OnClickbtn_TapMenu(int tIndex)
    {
        CEffectMgr.GetInst().Play((int)ESOUND_NAME.touch);
        // The count is fixed at 3, so mpPanel and mpBtnOn need at least three entries. An index
        // outside 0 to 2 hides every panel.
        for(int i = 0; i<3; i++)
        {
            if(i == tIndex)
            {
                mpPanel[i].SetActive(true);
                mpBtnOn[i].SetActive(true);
            }
            else
            {
                mpPanel[i].SetActive(false);
                mpBtnOn[i].SetActive(false);
            }
            
        }
    }

    //호흡 설정
    public void OnClickbtn_TimeChange(int tType)
    {
        CEffectMgr.GetInst().Play((int)ESOUND_NAME.touch);
        mpBreathNextBtn.gameObject.SetActive(true);
        mpBreatOkhBtn.gameObject.SetActive(false);
        BreathTitle.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[10];

        // Inhalation may go up to the total cap minus 2, leaving room for the minimum exhalation
        // of 2. At level 1 the cap is 12, giving 2 ~ 10. At level 3 with garden[1].Breath of 16,
        // the hint reads 2 ~ 14.
        if(CGamePlayerMgr.GetInst().mGarden.mLevel == 1)
        {
            mpBreath_input_Ex.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[9] + " : 2 ~ 10" +
                              CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
        }
        else
        {
            mpBreath_input_Ex.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[9] + " : 2 ~ " +
                              (CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 2].Breath - 2f) +
                              CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
        }

        // Each opening restarts in the Next step, with the animation reset to Basic and the field
        // preloaded with the saved inhalation.
        mBreathType = 0;
        mpBreathAni.SetTrigger("Basic");
        mpBreathPanel.SetActive(true);
          
        mpInputField.text = CGamePlayerMgr.GetInst().mBreath.Inhalation.ToString();
    }

    public void OnClickbtn_BreathPanelClose()
    {
        CEffectMgr.GetInst().Play((int)ESOUND_NAME.delete_gard);
        mpBreathPanel.SetActive(false);
    }

    public void Onclickbtn_input()
    {
        if (mBreathType == 0)
        {
            mBreathType = 1;
            mpBreathAni.SetTrigger("Open");
        }
    }

    public void Onclickbtn_input2()
    {
        if(mBreathType == 1)
        {
            mBreathType = 0;
            mpBreathAni.SetTrigger("Close");
        }
    }

    public void Setting_MeditationPanel()
    {
        // Shows the total cap that bounds inhalation plus exhalation. Garden level 2 reads row 0,
        // so the garden table is indexed from level 2 upward.
        if (CGamePlayerMgr.GetInst().mGarden.mLevel == 1)
        {
            mpMaxBreath.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[4] + " 12" +
                           CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
        }
        else
        {
            mpMaxBreath.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[4] + " " +
                           CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 2].Breath.ToString() +
                           CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
        }

        mpMeditationText[0].text = CGamePlayerMgr.GetInst().mBreath.Inhalation.ToString();
        mpMeditationText[1].text = CGamePlayerMgr.GetInst().mBreath.Exhalation.ToString();

        // Refreshing here discards any uncommitted values from an abandoned edit.
        mTemp_Inhalation = CGamePlayerMgr.GetInst().mBreath.Inhalation;
        mTemp_Exhalation = CGamePlayerMgr.GetInst().mBreath.Exhalation;
    }


    //호흡 설정
    public void OnClickbtn_InputNext()
    {
        CEffectMgr.GetInst().Play((int)ESOUND_NAME.touch);
        // Upper bound for inhalation: 10 at level 1, otherwise the garden Breath minus 2. The
        // check below rejects non-numeric text or values outside 2 to this bound, which leaves the
        // Next step in place and changes nothing.
        float tBreath = 0;
        if (CGamePlayerMgr.GetInst().mGarden.mLevel == 1)
        {
            tBreath = 10;
        }
        else
        {
            tBreath = CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 2].Breath - 2;
        }
        //최소 2
        if (float.TryParse(mpInputField.text, out float tInput) && tInput <= tBreath && tInput >= 2)
        {
                
            // Inhalation is held only in the temporary field until OK. The input field then
            // switches to the saved exhalation, and the hint shows the remaining range. Example at
            // level 1: an inhalation of 5 gives 2 ~ 7, so the two values together never exceed 12.
            mTemp_Inhalation = float.Parse(mpInputField.text);
            mpInputField.text = CGamePlayerMgr.GetInst().mBreath.Exhalation.ToString();
            BreathTitle.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[8];

            if (CGamePlayerMgr.GetInst().mGarden.mLevel == 1)
            {
                mpBreath_input_Ex.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[9] + " : 2 ~ " +
                                 (12f - mTemp_Inhalation) + CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
            }
            else
            {
                mpBreath_input_Ex.text = CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[9] + " : 2 ~ " +
                                 (CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 2].Breath - mTemp_Inhalation)
                                 + CGamePlayerMgr.GetInst().mSetting_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
            }
            mpBreathNextBtn.gameObject.SetActive(false);
            mpBreatOkhBtn.gameObject.SetActive(true);
        }
    }

    public void OnClickbtn_InputOK()
    {
        CEffectMgr.GetInst().Play((int)ESOUND_NAME.delete_gard);

        // The exhalation bound is the total cap minus the pending inhalation, for example 12 - 5 =
        // 7 at level 1. Input that fails the parse or the 2-to-bound check leaves the panel open
        // with nothing saved.
        float tBreath = 0;
        if (CGamePlayerMgr.GetInst().mGarden.mLevel == 1)
        {
            tBreath = 12f - mTemp_Inhalation;
        }
        else
        {
            tBreath = CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 2].Breath - mTemp_Inhalation;
        }
        //최소 2
        if (float.TryParse(mpInputField.text, out float tInput) && tInput <= tBreath && tInput >= 2)
        {
            mTemp_Exhalation = float.Parse(mpInputField.text);
            // This is the only place that writes the shared breath values. The character is then
            // rebuilt to use them, the buttons reset to the Next step, and the texts and temporary
            // copies refresh before the panel closes.
            CGamePlayerMgr.GetInst().mBreath.Inhalation = mTemp_Inhalation;
            CGamePlayerMgr.GetInst().mBreath.Exhalation = mTemp_Exhalation;

            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.Create();

            mpBreathNextBtn.gameObject.SetActive(true);
            mpBreatOkhBtn.gameObject.SetActive(false);

            Setting_MeditationPanel();

            OnClickbtn_BreathPanelClose();
        }
    }
    //테스트관련
    public void OnClickbtn_TestOn()
    {
        // Toggles the test object's visibility, and only while test mode is on.
        if(CGamePlayerMgr.GetInst().mIsTestMode)
        {
            if (mpPopUpMold.mpMainScene.mpTestMold.activeInHierarchy)
            {
                mpPopUpMold.mpMainScene.mpTestMold.SetActive(false);
            }
            else
            {
                mpPopUpMold.mpMainScene.mpTestMold.SetActive(true);
            }
        }
       
    }
}
