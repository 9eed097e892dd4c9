// Issue 4: the way into the game, tapping to heal, meditation level-up, the main screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainScreenTests
{
    static CHeal[] Tiers => Play.Mgr.mTotalHealList;

    // Job 1: the start button shows after 2.4 s and loads MainScene, or TestScene when mIsTest; TestScene's buttons set test mode.
    [Fact]
    public void TitleStartsMainSceneOrTestScene()
    {
        PlayerPrefs.Clear();
        PlayerPrefs.SetString("DataSave", "true");
        Play.Restart("TitleScene");
        Assert.DoesNotContain("mpStart", Host.Run("show"));
        Play.Do("wait 2");
        Assert.Contains("mpStart", Host.Run("show"));
        Play.Do("press CTitleMold.OnClickbtn_Start", "wait 0.5");
        Assert.Equal("MainScene", SceneManager.ActiveSceneName);
        Assert.True(Host.Find<CMainScene>().mIsLoad);

        Play.Restart("TitleScene");
        Host.Find<CTitleScene>().mIsTest = true;
        Play.Do("wait 2", "press CTitleMold.OnClickbtn_Start");
        Assert.Equal("TestScene", SceneManager.ActiveSceneName);
        Play.Do("press CTestScene.OnClickbtn_Test", "wait 0.5");
        Assert.Equal("MainScene", SceneManager.ActiveSceneName);
        Assert.True(Play.Mgr.mIsTestMode);

        Play.Restart("TestScene");
        Play.Mgr.mIsTestMode = true;
        Play.Do("press CTestScene.OnClickbtn_Start", "wait 0.5");
        Assert.Equal("MainScene", SceneManager.ActiveSceneName);
        Assert.False(Play.Mgr.mIsTestMode);
    }

    // Job 2: each line types at 0.1 s a character, Next waits for it, and after the last line the music returns and the tutorial opens.
    [Fact]
    public void PrologueTypesLinesThenOpensTutorial()
    {
        PlayerPrefs.Clear();
        Play.Restart();
        CPrologMold tProlog = Host.Find<CPrologMold>();
        CMainScene tScene = Host.Find<CMainScene>();
        Assert.True(tProlog.gameObject.activeSelf);
        Assert.True(tScene.mpBgmBundle.mArray[4].isPlaying);
        Assert.Equal("옛날 옛적에", tProlog.mpText.text);
        Play.Do("press CPrologMold.OnClickbtn_Next", "wait 0.2");
        Assert.Equal("작은", tProlog.mpText.text.Substring(0, 2));             // about three characters in 0.2 s
        Assert.InRange(tProlog.mpText.text.Length, 2, 4);
        Play.Do("press CPrologMold.OnClickbtn_Next", "wait 2");              // not finished: ignored
        Assert.Equal("작은 숲이 있었어요", tProlog.mpText.text);

        string[] tLines = JsonUtility.FromJson<languageAns>(Resources.Load<TextAsset>("Data/Prolog_language").ToString()).language[0].Data;
        for (int i = 2; i < tLines.Length; i++)
        {
            Play.Do("press CPrologMold.OnClickbtn_Next", "wait 3");
            Assert.Equal(tLines[i], i > 4 ? tProlog.mpText2.text : tProlog.mpText.text);
        }
        Assert.False(tScene.mpTutoMold.gameObject.activeSelf);
        Play.Do("press CPrologMold.OnClickbtn_Next");
        Assert.False(tProlog.gameObject.activeSelf);
        Assert.True(tScene.mpTutoMold.gameObject.activeSelf);
        Assert.False(tScene.mpBgmBundle.mArray[4].isPlaying);
        Assert.True(tScene.mpBgmBundle.mArray[PlayerPrefs.GetInt("MusicIndex")].isPlaying);
    }

    // Job 3: the tutorial pages back and forth; its last page saves "DataSave" (not in test mode) and lets touches count;
    // settings replay it.
    [Fact]
    public void TutorialPagesThenLetsTouchesCount()
    {
        PlayerPrefs.Clear();
        Play.Restart();
        CTutoMold tTuto = Host.Find<CMainScene>().mpTutoMold;
        Host.Find<CPrologMold>().Close();                                  // as the prologue's end does
        tTuto.Open();
        tTuto.Create();
        Play.Do("press CTutoMold.OnClickbtn_Next", "press CTutoMold.OnClickbtn_Next", "press CTutoMold.OnClickbtn_Prev");
        Assert.True(tTuto.mTutoArray[1].activeSelf);
        Assert.Equal(1, tTuto.mTutoArray.Count(t => t.activeSelf));
        Play.Do("touch touch_0");
        Assert.Equal(0, Tiers[0].mCount);                                  // before mIsLoad

        for (int i = 2; i < tTuto.mTutoArray.Length; i++) Play.Do("press CTutoMold.OnClickbtn_Next");
        Assert.False(PlayerPrefs.HasKey("DataSave"));
        Play.Do("press CTutoMold.OnClickbtn_Next");
        Assert.False(tTuto.gameObject.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString("DataSave"));
        Play.Do("touch touch_0");
        Assert.Equal(10, Tiers[0].mCount);

        Play.Do("press CMainTopUIMold.OnClickbtn_Setting", "press CsettingPanel.OnClickbtn_Tuto");
        Assert.True(tTuto.gameObject.activeSelf && tTuto.mTutoArray[0].activeSelf);

        // Test mode leaves "DataSave" unwritten.
        PlayerPrefs.DeleteKey("DataSave");
        Play.Mgr.mIsTestMode = true;
        for (int i = 0; i < tTuto.mTutoArray.Length; i++) Play.Do("press CTutoMold.OnClickbtn_Next");
        Assert.False(tTuto.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("DataSave"));
    }
}
