/*
 * A tappable jewelry pickup. When tapped it plays a sound, uses up one stored jewelry of its type
 * if any remain, spawns a matching particle and a floating text, and then destroys itself. SetText
 * produces the text: it scales the player's current heal amount by a multiplier chosen by type,
 * adds the result to the running total at the heal's unit index, and formats it with a unit
 * suffix. SetText_Cash instead grants one cash. mDropType chooses the regular or the event store,
 * and only the event path clears this pickup's slot in the owning array.
 */
using UnityEngine;
using UnityEngine.UI;
public class CPFJewelry : MonoBehaviour
{

    public Image mpImage;

    public CFairyObj mpFairyObj;

    /// <summary>
    /// Slot of this pickup in mpFairyObj.mpFairyMold.mpPFJewelryArray. Only the event path clears
    /// it.
    /// </summary>
    public int mIndex;
    /// <summary>
    /// Picks the particle prefab (0 to 9). On the event path it also picks the reward: below 10
    /// heals times 50, 10 heals times 1, 11 heals times 100, and 12 grants one cash.
    /// </summary>
    public int mType;
    /// <summary>
    /// 0 uses the regular jewelry save counts and 1 the event counts. Any other value makes a tap
    /// do nothing beyond the sound.
    /// </summary>
    public int mDropType;


    /// <summary>
    /// Has no body, so calling it changes nothing.
    /// </summary>
    public void SetPos()
    {

    }
    /// <summary>
    /// Adds exactly one to the player's cash and returns the label "+ 1" for the floating text.
    /// </summary>
    public string SetText_Cash()
    {
        CGamePlayerMgr.GetInst().mCash += 1;
        return "+ " + 1;
    }
    /// <summary>
    /// Turns the current heal amount into a reward, credits it and returns its label. tType 0
    /// multiplies by 50, tType 2 by 100, and 1 or any other value leaves the amount unchanged.
    /// </summary>
    public string SetText(int tType)
    {
        // mCount is the heal amount at unit index mIndex. Both are read fresh, so the reward
        // follows the current heal level.
        long tTemp = CGamePlayerMgr.GetInst().mHeal.mCount;
        int tIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
        switch (tType)
        {
            case 0:
                tTemp = tTemp * 50L;
                break;
            case 1:
                break;
            case 2:
                tTemp = tTemp * 100L;
                break;
            default:
                break;
        }

        // Brings the value below 1000 by dividing by 1000 and raising the unit index once per
        // division. For example, a count of 12 at index 0 with tType 0 gives 600, shown as plain
        // 600. A count of 40 gives 2000, which becomes 2.00 at index 1.
        float tTempHeal = tTemp;
        while (tTempHeal >= 1000.0f)
        {
            tTempHeal /= 1000.0f;
            tIndex++;
        }
        // When the display index reaches the last entry of mTotalHealList, Auto_sCale is called
        // before that list is indexed by tIndex below.
        if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= tIndex)
        {
            mpFairyObj.mpFairyMold.mpMainPanel.mpMainMold.mpMainScene.mpCalculation.Auto_sCale();
        }
        // The unscaled amount is added at the heal's own index, not at tIndex. Once that entry
        // reaches 1000, Calculation_High is given the index so it can carry the amount upward.
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += tTemp;
        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000L)
        {
            mpFairyObj.mpFairyMold.mpMainPanel.mpMainMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }
        // With no unit step, the raw number is shown without the unit text or the two-decimal
        // format.
        if (tIndex > 0)
        {
            return tTempHeal.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[tIndex].mType;
        }
        else
        {
            return tTempHeal.ToString();
        }
    }

    /// <summary>
    /// Tap handler. Effect 31 is played first, so the sound fires even when nothing else happens.
    /// </summary>
    public void OnClibtkn_Jewelry()
    {
        CEffectMgr.GetInst().Play(31);
        switch (mDropType)
        {
            case 0:
                // If the regular stock is positive but this type's count is zero, the tap does
                // nothing further and the pickup stays.
                if (CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryCount > 0)
                {
                    if (CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryData.mJewelry[mType] > 0)
                    {
                        // The per-type count and the overall count each drop by one, so they stay
                        // in step.
                        CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryData.mJewelry[mType]--;
                        CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryCount--;
                        CPF_Heart_Particle tJewelryParticle = null;
                        // Maps mType 0 to 9, in order, onto the ten particle prefabs.
                        switch (mType)
                        {
                            case 0:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel1Particle);
                                break;
                            case 1:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel2Particle);
                                break;
                            case 2:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel3Particle);
                                break;
                            case 3:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel4Particle);
                                break;
                            case 4:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel5Particle);
                                break;
                            case 5:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel6Particle);
                                break;
                            case 6:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel7Particle);
                                break;
                            case 7:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel8Particle);
                                break;
                            case 8:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel9Particle);
                                break;
                            case 9:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel10Particle);
                                break;

                        }

                        // The particle is placed at this object's world position, while the text
                        // below uses its local position.
                        tJewelryParticle.transform.localPosition = transform.position;

                        Text tTempText = Instantiate(CPFMgr.GetInst().mpPFText);
                        // The text is parented to the main mold's transform. Its scale is reset to
                        // 1 afterwards because SetParent keeps world scale by default, which can
                        // leave a different local scale.
                        tTempText.transform.SetParent(mpFairyObj.mpFairyMold.mpMainPanel.mpMainMold.transform);
                        // The regular path always uses the times-50 reward, whatever mType is.
                        tTempText.text = SetText(0);
                        tTempText.transform.localPosition = transform.localPosition;
                        tTempText.transform.localScale = new Vector3(1f, 1f, 1f);

                        // Destroying the pickup ends the tap. The regular path leaves its
                        // mpPFJewelryArray slot untouched.
                        Destroy(gameObject);
                    }
                }
                else
                {
                    // With no regular stock left, the pickup still gives its reward and
                    // disappears, but no saved count is touched.
                    CPF_Heart_Particle tJewelryParticle = null;
                    switch (mType)
                    {
                        case 0:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel1Particle);
                            break;
                        case 1:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel2Particle);
                            break;
                        case 2:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel3Particle);
                            break;
                        case 3:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel4Particle);
                            break;
                        case 4:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel5Particle);
                            break;
                        case 5:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel6Particle);
                            break;
                        case 6:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel7Particle);
                            break;
                        case 7:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel8Particle);
                            break;
                        case 8:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel9Particle);
                            break;
                        case 9:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel10Particle);
                            break;

                    }
                    tJewelryParticle.transform.localPosition = transform.position;

                    Text tTempText = Instantiate(CPFMgr.GetInst().mpPFText);
                    tTempText.transform.SetParent(mpFairyObj.mpFairyMold.mpMainPanel.mpMainMold.transform);
                    tTempText.text = SetText(0);
                    tTempText.transform.localPosition = transform.localPosition;
                    tTempText.transform.localScale = new Vector3(1f, 1f, 1f);

                    Destroy(gameObject);
                }
                break;
            // Event drops follow the same flow against the event store, with a wider set of
            // rewards.
            case 1:
                //event
                if (CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount > 0)
                {
                    if (CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryData.mJewelry[mType] > 0)
                    {
                        CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryData.mJewelry[mType]--;
                        CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount--;
                        // Clears this pickup's slot in the owning array before it is destroyed.
                        mpFairyObj.mpFairyMold.mpPFJewelryArray[mIndex] = null;
                        CPF_Heart_Particle tJewelryParticle = null;
                        switch (mType)
                        {
                            case 0:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel1Particle);
                                break;
                            case 1:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel2Particle);
                                break;
                            case 2:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel3Particle);
                                break;
                            case 3:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel4Particle);
                                break;
                            case 4:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel5Particle);
                                break;
                            case 5:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel6Particle);
                                break;
                            case 6:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel7Particle);
                                break;
                            case 7:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel8Particle);
                                break;
                            case 8:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel9Particle);
                                break;
                            case 9:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel10Particle);
                                break;
                            // Types 10 and above have no prefab of their own and reuse the first
                            // particle.
                            default:
                                tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel1Particle);
                                break;

                        }
                        tJewelryParticle.transform.localPosition = transform.position;

                        Text tTempText = Instantiate(CPFMgr.GetInst().mpPFText);
                        tTempText.transform.SetParent(mpFairyObj.mpFairyMold.mpMainPanel.mpMainMold.transform);
                        // Chooses the reward by mType. A type above 12 leaves the prefab's text as
                        // it was and credits no reward.
                        if (mType < 10)
                        {
                            tTempText.text = SetText(0);
                        }
                        else if (mType == 10)
                        {
                            tTempText.text = SetText(1);
                        }
                        else if (mType == 11)
                        {
                            tTempText.text = SetText(2);
                        }
                        else if (mType == 12)
                        {
                            tTempText.text = SetText_Cash();
                        }
                        tTempText.transform.localPosition = transform.localPosition;
                        tTempText.transform.localScale = new Vector3(1f, 1f, 1f);


                        Destroy(gameObject);
                    }
                }
                else
                {
                    // With the event stock empty, the reward and effects still happen, but no
                    // count changes and the array slot is not cleared.
                    CPF_Heart_Particle tJewelryParticle = null;
                    switch (mType)
                    {
                        case 0:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel1Particle);
                            break;
                        case 1:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel2Particle);
                            break;
                        case 2:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel3Particle);
                            break;
                        case 3:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel4Particle);
                            break;
                        case 4:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel5Particle);
                            break;
                        case 5:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel6Particle);
                            break;
                        case 6:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel7Particle);
                            break;
                        case 7:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel8Particle);
                            break;
                        case 8:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel9Particle);
                            break;
                        case 9:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel10Particle);
                            break;
                        default:
                            tJewelryParticle = Instantiate(CPFMgr.GetInst().mpjewel1Particle);
                            break;

                    }
                    tJewelryParticle.transform.localPosition = transform.position;

                    Text tTempText = Instantiate(CPFMgr.GetInst().mpPFText);
                    tTempText.transform.SetParent(mpFairyObj.mpFairyMold.mpMainPanel.mpMainMold.transform);
                    if (mType < 10)
                    {
                        tTempText.text = SetText(0);
                    }
                    else if (mType == 10)
                    {
                        tTempText.text = SetText(1);
                    }
                    else if (mType == 11)
                    {
                        tTempText.text = SetText(2);
                    }
                    else if (mType == 12)
                    {
                        tTempText.text = SetText_Cash();
                    }
                    tTempText.transform.localPosition = transform.localPosition;
                    tTempText.transform.localScale = new Vector3(1f, 1f, 1f);

                    Destroy(gameObject);
                }
                break;
            default:
                break;
        }
    }
}
