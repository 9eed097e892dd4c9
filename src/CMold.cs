using UnityEngine;

/// <summary>
/// Base for UI and scene parts. Open and Close only toggle this GameObject active, and subclasses
/// override Create.
/// </summary>
public class CMold : MonoBehaviour
{ 
    public CMold()
    {
    }

    public virtual void Create()
    {

    }

    public virtual void Create(int tIndex)
    {

    }

    public virtual void Create(int tIndex, int tIndex2)
    {
    }

    public virtual void Open()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void Destroy()
    {
        // Destroys the whole GameObject, not just this component.
        Destroy(this.gameObject);
    }
}
