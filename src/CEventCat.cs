/*
 * Handles a tap on an event cat: plays a sound and particle, clears its saved slot and starts the
 * fairy event box before removing the cat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CEventCat : MonoBehaviour
{
	public CMainMold mpMainMold;
	public int mType;
	public int mIndex;
	public Button mBtn;

	public Transform mObj;
	public void OnClickbtn_Event()
	{
		CEffectMgr.GetInst().Play(25);
		ParticleSystem temp = Instantiate(CPFMgr.GetInst().mpYogaTouchParticle, mObj.position, Quaternion.identity);
		temp.transform.SetParent(mpMainMold.transform);
		temp.transform.localScale = new Vector3(100f, 100f, 100f);
		CGamePlayerMgr.GetInst().mGarden.mEventCat[mIndex] = -1;
		mBtn.enabled = false;
		StartEvent();
	}

	public void StartEvent()
	{
		// The coroutine runs on mpMainMold so it keeps going after this object is destroyed.
		mpMainMold.StartCoroutine(mpMainMold.mpMainPanel.mpFairyMold.EventBox(mType));
		Destroy(gameObject);
	}
}
