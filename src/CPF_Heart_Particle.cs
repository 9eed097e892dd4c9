using UnityEngine;

/// <summary>
/// Heart particle effect that can be removed by calling Destroy.
/// </summary>
public class CPF_Heart_Particle : MonoBehaviour
{
   public CPF_Heart_Particle() { }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }


}
