using UnityEngine;

/// <summary>
/// The heal a tapped cat gives, written as CPFHealText writes it, floating up over the cat and gone after
/// mLifeTime seconds.
/// </summary>
public class CPFHealTextCat : CPFHealText
{
    public float mLifeTime = 1.0f;
    // Local units per second the text rises.
    public float mSpeed = 50.0f;

    private float mTime;

    void Update()
    {
        mTime += Time.deltaTime;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + mSpeed * Time.deltaTime, transform.localPosition.z);
        if (mTime >= mLifeTime)
        {
            Destroy(gameObject);
        }
    }
}
