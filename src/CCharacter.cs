/*
 * Drives the breathing guide character: a heart bar fills over the inhalation time, then empties
 * over the exhalation time, and Change_Heart switches between the two phases without end. Create
 * picks the visible character model from the garden step, applies the saved costume and hair, sets
 * the animator speed from the breath length and starts the filling coroutine. The fill and empty
 * coroutines share mBreathCount and mTemp, and each hands control to Change_Heart when it
 * finishes, which starts the other one. The touch panel and the two particle objects are switched
 * to match the current phase.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CCharacter : CMold
{
	public Image mpBackHeartBar;
	public Image mpBackHeartImg;
	public Transform mpBackHeart;

	public GameObject mpSmile;

	public Animator mpAni_Heart;

	public CSkill_3Fx mpSkill_3Fx;

	/// <summary>
	/// Seconds for the current phase; loaded from the breath settings, then reduced by one at the
	/// start of each bar coroutine.
	/// </summary>
	float mBreathCount;
	/// <summary>
	/// Bar progress in the same units as mBreathCount, moved by 0.1 every 0.1 seconds.
	/// </summary>
	float mTemp;

	/// <summary>
	/// 0 while the bar fills with motion1, 1 while it empties with motion2.
	/// </summary>
	int mBreathType;

	Coroutine co_HeartBarTopMoveStart;
	Coroutine co_HeartBarBottomMoveStart;

	public CMainPanel mpMainPanel;

	public Animator mpCharAni;

	public CCharacterData[] mpCharacterData;

	public bool mIsSkill_1;
	/// <summary>
	/// Accumulated Z angle in degrees for the spinning heart image.
	/// </summary>
	float z;

	public Animator mpChar_NextAni;

	public CSpeechbubble mpSpeechbubble;

	public GameObject[] ChangeParticle;

	private void Update()
	{
		if (mIsSkill_1)
		{
			// Adds 10 degrees per second, so the heart turns a full circle in 36 seconds.
			z += Time.deltaTime * 10f;
			mpBackHeartImg.transform.rotation = Quaternion.Euler(0f, -6f, z);
		}
	}

	public void SetMainPanel(CMainPanel tpMainPanel)
	{
		mpMainPanel = tpMainPanel;
	}

	public void Ani_motion1()
	{
		mpCharAni.SetTrigger("motion1");
	}

	public void Ani_motion2()
	{
		mpCharAni.SetTrigger("motion2");
	}

	/// <summary>
	/// Shows only the entry at tIndex and adopts its animator, so this must run before mpCharAni is
	/// used.
	/// </summary>
	public void SetCharData(int tIndex)
	{
		for (int i = 0; i < mpCharacterData.Length; ++i)
		{
			if (i == tIndex)
			{
				mpCharacterData[i].gameObject.SetActive(true);
				mpCharAni = mpCharacterData[i].mpAnimator;
			}
			else
			{
				mpCharacterData[i].gameObject.SetActive(false);
			}
		}
		SetCos(tIndex);
		SetHairCos(tIndex);
	}

	public override void Create()
	{
		mBreathCount = CGamePlayerMgr.GetInst().mBreath.Inhalation;
		mBreathType = 0;

		// The first garden step value selects which character model is shown.
		SetCharData(CGamePlayerMgr.GetInst().mGarden.mStep[0]);

		// Animator speed 1/n stretches a one-second clip over n seconds, e.g. Inhalation 4 gives
		// speed 0.25.
		mpCharAni.speed = 1f / (mBreathCount);
		Ani_motion1();

		// Stopping first keeps a repeated Create from running two bar coroutines at once.
		EventStop();
		StartEvent();

		mpSpeechbubble.StartEvent();
	}

	/// <summary>
	/// Rebuilds the character after a delay, restarting the cycle from the filling phase.
	/// </summary>
	public IEnumerator Char_NextEvent(float tTime)
	{
		yield return new WaitForSeconds(tTime);
		Create();
		yield return null;
	}

	public void StartChar_NextEvent(float tTime)
	{
		StartCoroutine(Char_NextEvent(tTime));
	}

	/// <summary>
	/// Model 0 always shows its first costume object; other models show it only while the saved
	/// costume index is 0, otherwise they show the second object with the top sprite at that index.
	/// </summary>
	public void SetCos(int tIndex)
	{
		if (tIndex == 0)
		{
			mpCharacterData[tIndex].mpCos[1].SetActive(false);
			mpCharacterData[tIndex].mpCos[0].SetActive(true);
		}
		else
		{
			if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex == 0)
			{
				mpCharacterData[tIndex].mpCos[1].SetActive(false);
				mpCharacterData[tIndex].mpCos[0].SetActive(true);
			}
			else
			{
				mpCharacterData[tIndex].mpCos[1].SetActive(true);
				mpCharacterData[tIndex].mpCos[0].SetActive(false);

				mpCharacterData[tIndex].mpCosImg.sprite = mpCharacterData[tIndex].mpCostume_Top[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex];
			}
		}
	}

	/// <summary>
	/// Hides the hair at tPrev and shows the saved hair; the one-argument overload only shows,
	/// leaving other hair objects as they were.
	/// </summary>
	public void SetHairCos(int tIndex, int tPrev)
	{
		mpCharacterData[tIndex].mpHairCos[tPrev].SetActive(false);
		mpCharacterData[tIndex].mpHairCos[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex].SetActive(true);
	}

	public void SetHairCos(int tIndex)
	{
		mpCharacterData[tIndex].mpHairCos[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex].SetActive(true);
	}

	public void EventStop()
	{
		if (co_HeartBarTopMoveStart != null)
			StopCoroutine(co_HeartBarTopMoveStart);
		if (co_HeartBarBottomMoveStart != null)
			StopCoroutine(co_HeartBarBottomMoveStart);
	}

	public void StartEvent()
	{
		// StartCoroutine cannot run on an inactive object, so nothing starts until the character
		// is shown.
		if (gameObject.activeInHierarchy == true)
		{
			co_HeartBarTopMoveStart = StartCoroutine(HeartBarTopMove());
		}
	}

	IEnumerator HeartBarTopMove()
	{
		// Each tick adds 0.1 to mTemp, so the bar takes about mBreathCount seconds after this
		// decrement; e.g. Inhalation 4 becomes 3 and the fill reaches 1 after about 30 ticks of
		// 0.1 s.
		mBreathCount = mBreathCount - 1;
		
		mpMainPanel.mpTouchPanel.TouchPanelEnabledTrue(0);
		mpMainPanel.mpTouchPanel.TouchPanelEnabledFalse(1);

		mTemp = 0;
		mpBackHeartBar.fillAmount = 0;
		while (mpBackHeartBar.fillAmount < 1f)
		{
			mpBackHeartBar.fillAmount = mTemp / mBreathCount;
			mTemp = mTemp + (mBreathCount / (mBreathCount * 10f));

			// In the last second of filling, the active particle moves from index 0 to index 1
			// ahead of the phase change.
			if (mTemp > mBreathCount - 1)
			{
				ChangeParticle[0].SetActive(false);
				ChangeParticle[1].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
		}

		Change_Heart();
	}

	IEnumerator HeartBarBottomMove()
	{
		mBreathCount = mBreathCount - 1;
		
		mpMainPanel.mpTouchPanel.TouchPanelEnabledTrue(1);
		mpMainPanel.mpTouchPanel.TouchPanelEnabledFalse(0);

		// Starts full and counts mTemp down by 0.1 per tick, mirroring the fill.
		mTemp = mBreathCount;
		mpBackHeartBar.fillAmount = 1;
		while (mpBackHeartBar.fillAmount > 0f)
		{
			mpBackHeartBar.fillAmount = mTemp / mBreathCount;
			mTemp = mTemp - (mBreathCount / (mBreathCount * 10f));

			// Once one unit remains, the particles swap back to index 0.
			if(mTemp <= 1)
			{
				ChangeParticle[0].SetActive(true);
				ChangeParticle[1].SetActive(false);
			}

			yield return new WaitForSeconds(0.1f);
		}
		Change_Heart();
	}

	/// <summary>
	/// Called at the end of each bar coroutine; flips mBreathType, reloads the count and animator
	/// speed for the new phase and starts the opposite coroutine, so the cycle continues until
	/// EventStop is called from elsewhere.
	/// </summary>
	public void Change_Heart()
	{
		EventStop();
		if (mBreathType == 0)
		{
			mBreathType = 1;
			mBreathCount = CGamePlayerMgr.GetInst().mBreath.Exhalation;
			mpCharAni.speed = 1f / (CGamePlayerMgr.GetInst().mBreath.Exhalation);

			Ani_motion2();
			co_HeartBarBottomMoveStart = StartCoroutine(HeartBarBottomMove());
		}
		else
		{
			mBreathType = 0;
			mBreathCount = CGamePlayerMgr.GetInst().mBreath.Inhalation;
			mpCharAni.speed = 1f / (CGamePlayerMgr.GetInst().mBreath.Inhalation);

			Ani_motion1();
			co_HeartBarTopMoveStart = StartCoroutine(HeartBarTopMove());
		}
	}
}
