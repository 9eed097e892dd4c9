/*
 * Spawns a jewelry of kind mIndex at the fairy's jewelry position when JewelryEvent is called, and
 * counts it in the saved totals.
 */
using UnityEngine;

public class CFairy_Hand : MonoBehaviour
{
	public CFairyObj mpFairyObj;

	public int mIndex;

	public void JewelryEvent()
	{
		CEffectMgr.GetInst().Play((int)CEffectMgr.Index.jewelry_catch);
		CPFJewelry tsJewelryObj = 
			CJewelryPactory.CreateJewelry(mIndex, (int)EDropType._Nor_, mpFairyObj.mpJewelryPos.position, mpFairyObj.mpFairyMold.transform);
		tsJewelryObj.mpFairyObj = mpFairyObj;
		tsJewelryObj.mDropType = (int)EDropType._Nor_;

		// Raises both the overall count and the count for this kind.
		CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryCount++;
		CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryData.mJewelry[mIndex]++;
	}
}
