using UnityEngine;

/// <summary>
/// Creates jewel pickups from the shared jewel prefab.
/// </summary>
public class CJewelryPactory : MonoBehaviour
{
    public CJewelryPactory()
    { }

    /// <summary>
    /// 보석 생성
    /// </summary>
    /// <param name="tType">보석의 종류 0~9 , 10~23</param>
    /// <param name="tType2">생성 타입 0 : 일반 배치, 1 : 특정 위치에서 보석생성</param>
    /// <param name="tVec3">보석 생성 위치</param>
    /// <param name="tTransform">보석 위치의 부모</param>
    public static CPFJewelry CreateJewelry(int tType, int tType2, Vector3 tVec3, Transform tTransform)
    {
        CPFJewelry tJewelry = Instantiate(CPFMgr.GetInst().mpPFJewelry, tVec3, Quaternion.identity);
        tJewelry.transform.SetParent(tTransform);

        // For type 1 the given position is replaced by a random spot just above the parent, x
        // -30..29 (integer Range excludes 30), y 600.
        if(tType2 == 1)
        {
            tJewelry.transform.localPosition = new Vector3(Random.Range(-30, 30), 600, 0);
        }
       
        // Sprite names are 1-based, so type 0 loads "Jewelry/jewel-1".
        tJewelry.mpImage.sprite = Resources.Load<Sprite>("Jewelry/jewel-" + (tType + 1));
        tJewelry.mType = tType;
        // Sets scale back to 1 after parenting, which could otherwise scale the jewel.
        tJewelry.transform.localScale = new Vector3(1, 1, 1);

        // Moving it to the first sibling draws it behind the parent's other children.
        tJewelry.transform.SetAsFirstSibling();

        return tJewelry;
    }

   
}
