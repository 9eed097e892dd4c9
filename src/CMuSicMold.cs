/*
 * Shows the music selection panel and switches the background track. Create loads localized names
 * from a JSON resource and lights the row matching the saved MusicIndex preference, which defaults
 * to 0. A click stops the saved track, swaps the lit row, then saves and plays the new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMuSicMold : CMold
{
    public CMusicList[] mMusicList;
    public Text mpTitle;
    public override void Create()
    {
        var jsonTextFile = Resources.Load<TextAsset>("Data/music_language");
        string data = jsonTextFile.ToString();
        languageAns cl = JsonUtility.FromJson<languageAns>(data);
        mpTitle.text = cl.title[CGamePlayerMgr.GetInst().mLanguageType];
        if(PlayerPrefs.HasKey("MusicIndex") == false)
        {
            PlayerPrefs.SetInt("MusicIndex",0);
        }
        for(int i=0;i<mMusicList.Length;i++)
        {
            mMusicList[i].mpTitle.text = cl.language[CGamePlayerMgr.GetInst().mLanguageType].Data[i];
            if(PlayerPrefs.GetInt("MusicIndex") == mMusicList[i].mMuSic_Index)
            {
                mMusicList[i]._On();
            }
            else{
                mMusicList[i]._Off();
            }
        }
    }
    public void OnClickbtn_MuSicStart(int tIndex)
    {
        CBgmMgr.GetInst().Stop(PlayerPrefs.GetInt("MusicIndex"));
        // Saved indices above 4 map to row index minus 2, so a saved 6 turns off row 4; lower
        // indices are used as rows directly.
        if(PlayerPrefs.GetInt("MusicIndex") > 4)
        {
            mMusicList[PlayerPrefs.GetInt("MusicIndex")-2]._Off();
        }
        else{
            mMusicList[PlayerPrefs.GetInt("MusicIndex")]._Off();
        }
        PlayerPrefs.SetInt("MusicIndex",mMusicList[tIndex].mMuSic_Index);
        mMusicList[tIndex]._On();
        CBgmMgr.GetInst().Play(mMusicList[tIndex].mMuSic_Index);
    }
    public override void Close()
    {
        CEffectMgr.GetInst().Play(14);
        base.Close();
    }
}
