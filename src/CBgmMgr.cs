/*
 * Holds one shared list of background-music AudioSources taken from a CAudioBundle and controls
 * them by index. GetInst lazily creates the single instance. Callers then need Create to make the
 * list, and SetAudioBundle and Build to copy the bundle's sources in, before Play, Stop or Pause
 * can reach a source. Those three check the index against the bundle's array length, so the bundle
 * must stay set and match the list that Build filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CBgmMgr
{
    private static CBgmMgr mpInstance = null;

    private CAudioBundle mpAudioBundle;

    private List<AudioSource> mAudioArray;

    private CBgmMgr()
    {
        mpInstance = null;
    }

    public static CBgmMgr GetInst()
    {
        if (mpInstance == null)
        {
            mpInstance = new CBgmMgr();
        }

        return mpInstance;
    }

    public void Create()
    {
        mAudioArray = new List<AudioSource>();
    }


    public void Destroy()
    {
    }

    /// <summary>
    /// DontDestroyOnLoad keeps the bundle alive across scene loads while this singleton still
    /// refers to its AudioSources.
    /// </summary>
    public void SetAudioBundle(CAudioBundle tBundle)
    {
        mpAudioBundle = tBundle;
        Object.DontDestroyOnLoad(mpAudioBundle);
    }

    /// <summary>
    /// Appends each source in the bundle's array in order, so a list index equals a bundle index.
    /// Calling Build again appends a second copy after the first.
    /// </summary>
    public void Build()
    {
        if (mpAudioBundle != null)
        {

            int i = 0;
            int tAudioArrayCnt = mpAudioBundle.mArray.Length;

            for (i = 0; i < tAudioArrayCnt; i++)
            {
                mAudioArray.Add(mpAudioBundle.mArray[i]);
            }
        }
    }

    public void Play(int tIndex)
    {
        int tAudioArrayCnt = mpAudioBundle.mArray.Length;
        if (tIndex < tAudioArrayCnt)
        {
            mAudioArray[tIndex].Play();
        }
    }

    public void Stop(int tIndex)
    {
        int tAudioArrayCnt = mpAudioBundle.mArray.Length;
        if (tIndex < tAudioArrayCnt)
        {
            mAudioArray[tIndex].Stop();
        }
    }

    public void Pause(int tIndex)
    {
        int tAudioArrayCnt = mpAudioBundle.mArray.Length;
        if (tIndex < tAudioArrayCnt)
        {
            mAudioArray[tIndex].Pause();
        }
    }

    /// <summary>
    /// Checks both bounds against the filled list, so an index below 0 or past the last source
    /// gives false without a lookup.
    /// </summary>
    public bool IsPlaying(int tIndex)
    {
        bool tIsPlaying = false;
        if (tIndex < 0)
        {
            return tIsPlaying;
        }
        if (tIndex > mAudioArray.Count - 1)
        {
            return tIsPlaying;
        }
        tIsPlaying = mAudioArray[tIndex].isPlaying;
        return tIsPlaying;
    }

    /// <summary>
    /// Reports the first source's mute flag for the whole group. This holds because DoSoundOff and
    /// DoSoundOn set every source alike.
    /// </summary>
    public bool ChkSound()
    {
        return mAudioArray[0].mute;
    }

    public void DoSoundOff()
    {
        if (mAudioArray == null)
        {
            return;
        }
        int lIndex = 0;
        int lArrayLength = 0;
        AudioSource lAudioSource = null;
        lArrayLength = mAudioArray.Count;
        for (lIndex = 0; lIndex < lArrayLength; lIndex++)
        {
            lAudioSource = null;
            lAudioSource = mAudioArray[lIndex];
            lAudioSource.mute = true;
        }
    }
    public void DoSoundOn()
    {
        if (mAudioArray == null)
        {
            return;
        }
        int lIndex = 0;
        int lArrayLength = 0;
        AudioSource lAudioSource = null;
        lArrayLength = mAudioArray.Count;
        for (lIndex = 0; lIndex < lArrayLength; lIndex++)
        {
            lAudioSource = null;
            lAudioSource = mAudioArray[lIndex];
            lAudioSource.mute = false;
        }
    }
}
