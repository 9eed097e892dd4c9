/*
 * Gives the floating text object a public method that destroys it.
 */
using UnityEngine;

public class CPFText : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
