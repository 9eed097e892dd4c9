/*
 * Plays the prologue. Create switches the music, loads the prologue text table and starts Event,
 * which types one entry a character at a time, one every 0.1 seconds. OnClickbtn_Next advances,
 * but is ignored until the current entry has finished typing. Entries 0 to 4 go into mpText, later
 * ones into mpText2 with a speaker name, and when the entries run out the prologue closes and the
 * tutorial opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]

public class CPrologMold : CMold
{
    public CMainScene mpMainScene;

    public Text mpText;
    public GameObject mpBg2;
    public Text mpText2;
    public GameObject mpContent;
    public GameObject mpChar1;
    public GameObject mpGradations;

    public GameObject mpNamePanel;
    public Text mpNameText;


    /// <summary>
    /// Current entry of the prologue table; only OnClickbtn_Next moves it.
    /// </summary>
    int mIndex;
    bool mIsNext;
    
    languageAns Prolog_language;

    //기능 : MainScene설정
    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }
    public override void Create()
    {
        mpMainScene.SoundChk();
        CBgmMgr.GetInst().Stop(PlayerPrefs.GetInt("MusicIndex"));
        CBgmMgr.GetInst().Play(4);
        string tempData = Resources.Load<TextAsset>("Data/Prolog_language").ToString();
        this.Prolog_language = JsonUtility.FromJson<languageAns>(tempData);

        StartCoroutine(Event());
    }
    IEnumerator Event()
    {
        mIsNext = false;
        mpNameText.text = string.Empty;
        mpText.text = string.Empty;
        mpText2.text = string.Empty;
        // The end check only runs from entry 5, so the table for the active language needs at
        // least five entries.
        if (mIndex > 4)
        {
            // Entry 5 shows mpContent and entry 7 swaps mpBg2 for mpChar1; those states stay for
            // the entries after them.
            if (mIndex == 5)
            {
                mpContent.SetActive(true);
            }
            else if (mIndex == 7)
            {
                mpBg2.SetActive(false);
                mpChar1.SetActive(true);
            }
            if (mIndex >= Prolog_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data.Length)
            {
                // Stops track 4 started in Create and restores the player's saved track before
                // handing over to the tutorial.
                CBgmMgr.GetInst().Stop(4);
                CBgmMgr.GetInst().Play(PlayerPrefs.GetInt("MusicIndex"));
                Close();
                mpMainScene.mpTutoMold.Open();
                mpMainScene.mpTutoMold.Create();
                mpMainScene.SoundChk();
            }
            else
            {
                mpNameText.text = Prolog_language.language[CGamePlayerMgr.GetInst().mLanguageType].Name[mIndex];

                for (int i = 0; i < Prolog_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[mIndex].Length; i++)
                {
                    mpText2.text +=  Prolog_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[mIndex][i];

                    yield return new WaitForSeconds(0.1f);
                }
                mIsNext = true;
            }

        }

        else
        {
            for (int i = 0; i < Prolog_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[mIndex].Length; i++)
            {
                mpText.text += Prolog_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[mIndex][i];

                yield return new WaitForSeconds(0.1f);
            }
            mIsNext = true;
        }
    }
    public void OnClickbtn_Next()
    {
        if (mIsNext)
        {
            mIndex++;
            StartCoroutine(Event());
        }
    }

}
