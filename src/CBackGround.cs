/*
 * Shows and hides a background object with animator triggers: opening turns the object on before
 * firing Open, and Close simply deactivates it.
 */
using UnityEngine;

public class CBackGround : MonoBehaviour
{
    public SpriteRenderer mpSpriteRenderer;
    public Animator mpAnimator;

    public void Ani_Close()
    {
        mpAnimator.SetTrigger("Close");
    }
    public void Ani_Opne()
    {
        this.gameObject.SetActive(true);
        mpAnimator.SetTrigger("Open");
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
