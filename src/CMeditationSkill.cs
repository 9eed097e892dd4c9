/*
 * Groups UI references (button, images, texts) assigned from outside; the class has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMeditationSkill : CMold
{
    public Button mpBtn;
    public Image mpCoolImg;
    public Image mpTimeImg;
    public Text mpTime;

    public Image mpTapPoint;
    public Text mpTapCount;

    public Image mpHold;
    public Text mpHoldText;

    public Image mpSkillTime;
}
