// Stand-in for the Light Rays 2D asset's LightRays2DAbstract, the base of src/LightRays2DCanvas.cs. The real one
// also drives the rays' shader settings; here a component gets its own material once and keeps it applied.
using UnityEngine;

public abstract class LightRays2DAbstract : MonoBehaviour
{
    Material mMaterial;

    // Finds the component the rays are drawn with.
    protected abstract void GetReferences();

    // Makes the material the rays use.
    protected abstract Material GetMaterial();

    // Puts the material on the component.
    protected abstract void ApplyMaterial(Material material);

    protected virtual void Update()
    {
        if (mMaterial == null)
        {
            GetReferences();
            mMaterial = GetMaterial();
        }
        ApplyMaterial(mMaterial);
    }
}
