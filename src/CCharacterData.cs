/*
 * Per-character assets that CCharacter toggles: animator, costume sprites, and hair and costume
 * objects.
 */
using UnityEngine;

public class CCharacterData : MonoBehaviour
{
	public Animator mpAnimator;

	public Sprite[] mpCostume_Top;
	public Sprite[] mpCostume_Buttom;

	public GameObject[] mpHairCos;

	public GameObject[] mpCos;
	public SpriteRenderer mpCosImg;
}
