/*
 * Keeps the sound-effect AudioSources from a CAudioBundle in one lazily created shared instance
 * and plays, stops, pauses or mutes them by position. Setup runs Create, then SetAudioBundle, then
 * Build. The Index enum names positions that callers pass as ints. Play, Stop and Pause
 * bound-check against the bundle array, so they rely on the bundle that Build copied from still
 * being set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CEffectMgr
{
    private static CEffectMgr mpInstance = null;

    /// <summary>
    /// Effect sounds played by name; cast to int, each value is the index of its own source in the
    /// effect bundle.
    /// </summary>
    public enum Index
    {
        // A fairy's hand drops a jewel (CFairy_Hand.JewelryEvent).
        jewelry_catch = 45,
    }

    private CAudioBundle mpAudioBundle;

    private List<AudioSource> mAudioArray;

    private CEffectMgr()
    {
        mpInstance = null;
    }

    public static CEffectMgr GetInst()
    {
        if (mpInstance == null)
        {
            mpInstance = new CEffectMgr();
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
    /// DontDestroyOnLoad keeps the bundle object alive across scene changes, since the list holds
    /// its AudioSources.
    /// </summary>
    public void SetAudioBundle(CAudioBundle tBundle)
    {
        mpAudioBundle = tBundle;
        Object.DontDestroyOnLoad(mpAudioBundle);
    }

    /// <summary>
    /// Does nothing when no bundle was set. Otherwise it copies sources in array order, so
    /// Index.jewelry_catch (45) reaches the 46th source.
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

    /// <summary>
    /// Casting an Index value gives the position. For example, Play((int)Index.jewelry_catch) plays
    /// the source at 45 when the bundle holds more than 45 sources.
    /// </summary>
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
    /// Reads only the first source's mute flag; DoSoundOff and DoSoundOn change all sources
    /// together, so that flag stands for the group.
    /// </summary>
    public bool ChkSound()
    {
        return mAudioArray[0].mute;
    }

    /// <summary>
    /// Returns without work if Create never ran. Otherwise it mutes each source without stopping
    /// it, so DoSoundOn makes anything still playing audible again.
    /// </summary>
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
