/*
 * Spawns event cats into numbered slots, with the garden save holding each slot's cat type or -1
 * when empty. CatLoad rebuilds the cats from the save; CreateCat puts a new random cat in the
 * first free slot or, when every slot is taken, triggers a random existing cat and replaces it a
 * second later. Each new cat's type is written back to the save so CatLoad can restore it.
 */
using System;
using System.Collections;
using UnityEngine;

public class CEventCatMold : MonoBehaviour
{
	public CMainMold mpMainMold;
	public CEventCat[] mEventCatRes;
	public Transform[] mPosArray;
    public CEventCat[] mEventCat;

	int mSelectIndex;
	bool mIsFull = true;

	public void CatLoad()
	{
		// Reads four save slots, so the save and both arrays need at least four entries.
		for (int i = 0; i < 4; ++i)
		{
			if (CGamePlayerMgr.GetInst().mGarden.mEventCat[i] != -1)
			{
				CEventCat temp = Instantiate(mEventCatRes[CGamePlayerMgr.GetInst().mGarden.mEventCat[i]], mPosArray[i]);
				// Cats in the first two slots are turned 180 degrees on Y to face the other way.
				if (i < 2)
				{
					temp.mObj.localRotation = Quaternion.Euler(0f, 180f, 0f);
				}
				temp.mpMainMold = mpMainMold;
				temp.mType = CGamePlayerMgr.GetInst().mGarden.mEventCat[i];
				mEventCat[i] = temp;
				temp.mIndex = i;
			}
		}
	}

	public IEnumerator CreateCat()
	{
		mIsFull = true;
		for (int i = 0; i < mEventCat.Length; ++i)
        {
            if (mEventCat[i] == null)
            {
                mSelectIndex = i;
                mIsFull = false;
                break;
            }
        }

        if (mIsFull)
        {
            // All slots full: the chosen cat is triggered as if tapped, which clears its save slot
            // and destroys it, then the slot is refilled.
            int temp =  UnityEngine.Random.Range(0, mEventCat.Length);
			mEventCat[temp].OnClickbtn_Event();
			
			yield return new WaitForSeconds(1f);

			// Range(0, 10) gives 0 to 9: 0-2 type 0, 3-5 type 1, 6-8 type 2, 9 type 3, so 30, 30,
			// 30 and 10 percent.
			int Cat_ran = UnityEngine.Random.Range(0, 10);

			int Cat_Type = 0;
			if(Cat_ran == 9)
            {
				Cat_Type = 3;
            }
			else if(Cat_ran >= 0 && Cat_ran < 3)
            {
				Cat_Type = 0;
			}
			else if (Cat_ran >= 3 && Cat_ran < 6)
			{
				Cat_Type = 1;
			}
			else if (Cat_ran >= 6 && Cat_ran < 9)
			{
				Cat_Type = 2;
			}
			CEventCat tpEventCat = Instantiate(mEventCatRes[Cat_Type], mPosArray[temp]);
			if (temp < 2)
			{
				tpEventCat.mObj.localRotation = Quaternion.Euler(0f, 180f, 0f);
			}
			tpEventCat.mpMainMold = mpMainMold;
			tpEventCat.mType = Cat_Type;
			mEventCat[temp] = tpEventCat;
			tpEventCat.mIndex = temp;
			CGamePlayerMgr.GetInst().mGarden.mEventCat[temp] = Cat_Type;
		} else
        {
			int Cat_ran = UnityEngine.Random.Range(0, 10);

			int Cat_Type = 0;
			if (Cat_ran == 9)
			{
				Cat_Type = 3;
			}
			else if (Cat_ran >= 0 && Cat_ran < 3)
			{
				Cat_Type = 0;
			}
			else if (Cat_ran >= 3 && Cat_ran < 6)
			{
				Cat_Type = 1;
			}
			else if (Cat_ran >= 6 && Cat_ran < 9)
			{
				Cat_Type = 2;
			}

			CEventCat tpEventCat = Instantiate(mEventCatRes[Cat_Type], mPosArray[mSelectIndex]);
			if (mSelectIndex < 2)
			{
				tpEventCat.mObj.localRotation = Quaternion.Euler(0f, 180f, 0f);
			}
			tpEventCat.mpMainMold = mpMainMold;
			tpEventCat.mType = Cat_Type;
			mEventCat[mSelectIndex] = tpEventCat;
			tpEventCat.mIndex = mSelectIndex;
			CGamePlayerMgr.GetInst().mGarden.mEventCat[mSelectIndex] = Cat_Type;
			// Only the free-slot path resets the meditation panel's cat-event flag and rechecks
			// its events.
			mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsCatEvent = false;
			mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.MeditationEventChk();
		}

		yield return null;
	}
}
