using UnityEngine;

/// <summary>
/// The resting character shown in rest mode (mYogaMode 1) in place of CCharacter. It wears the same
/// costume and hair as the awake one and talks through its own speech bubble, but has no breathing
/// loop and no tap zones.
/// </summary>
public class CRestCharacter : CMold
{
	public CCharacterData[] mpCharacterData;

	public CSpeechbubble mpSpeechbubble;

	/// <summary>
	/// Shows the character of the current growth step dressed as saved, and starts its bubbles.
	/// CMainPanel calls it each time rest mode opens, after activating this object, because
	/// deactivation stopped the bubble loop.
	/// </summary>
	public override void Create()
	{
		SetCharData(CGamePlayerMgr.GetInst().mGarden.mStep[0]);

		mpSpeechbubble.StartEvent();
	}

	/// <summary>
	/// Only the character at tIndex stays active.
	/// </summary>
	public void SetCharData(int tIndex)
	{
		for (int i = 0; i < mpCharacterData.Length; ++i)
		{
			if (i == tIndex)
			{
				mpCharacterData[i].gameObject.SetActive(true);
			}
			else
			{
				mpCharacterData[i].gameObject.SetActive(false);
			}
		}
		SetCos(tIndex);
		SetHairCos(tIndex);
	}

	/// <summary>
	/// Same rule as CCharacter.SetCos: character 0 always shows its default costume, the others
	/// show the saved costume's top unless it is the default 0.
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
	/// Hides the previous hair tPrev before showing the saved one; the one-argument overload only
	/// shows the saved hair.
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
}
