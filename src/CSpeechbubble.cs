using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A character's speech bubble: while running it waits mWaitTime seconds, shows a random line of
/// mSpeech_language in the current language for mShowTime seconds, and starts over. It runs only
/// while the "Speechbubble" setting is 1, so the characters can call StartEvent whenever they are
/// created and CsettingPanel's switch still decides.
/// </summary>
public class CSpeechbubble : MonoBehaviour
{
    public GameObject mpBubble;
    public Text mpText;

    public float mWaitTime = 10.0f;
    public float mShowTime = 3.0f;

    private Coroutine co_SpeechStart;

    /// <summary>
    /// Restarts the loop from its wait; a hidden character (inactive object) starts nothing, and its
    /// own Create starts it when it is shown.
    /// </summary>
    public void StartEvent()
    {
        StopEvent();
        if (PlayerPrefs.GetInt("Speechbubble") == 1 && gameObject.activeInHierarchy)
        {
            co_SpeechStart = StartCoroutine(SpeechEvent());
        }
    }

    public void StopEvent()
    {
        if (co_SpeechStart != null)
        {
            StopCoroutine(co_SpeechStart);
            co_SpeechStart = null;
        }
        mpBubble.SetActive(false);
    }

    IEnumerator SpeechEvent()
    {
        while (true)
        {
            yield return new WaitForSeconds(mWaitTime);

            // Read each time, so a language switched in the settings shows from the next line on.
            string[] tSpeechArray = CGamePlayerMgr.GetInst().mSpeech_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data;
            mpText.text = tSpeechArray[Random.Range(0, tSpeechArray.Length)];
            mpBubble.SetActive(true);

            yield return new WaitForSeconds(mShowTime);
            mpBubble.SetActive(false);
        }
    }
}
