/*
 * Holds skill info text fields and a link back to the top UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class CTopUISkillInfo : MonoBehaviour
{
    public CMainTopUIMold mpMainTopUIMold;
	public  Text[] mpSkillInfo;
}
