/*
 * Adapts LightRays2DAbstract to a UI Image on the same object: it fetches the Image, hands the
 * base class a cloned copy of the Image's material, and writes materials back onto the Image.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Image))]
public class LightRays2DCanvas : LightRays2DAbstract
{
    private Image img;


    protected override void GetReferences()
    {
        img = GetComponent<Image>();
    }


    protected override Material GetMaterial()
    {
        return Instantiate<Material>(img.material);
    }


    protected override void ApplyMaterial(Material material)
    {
        img.material = material;
    }


    protected override void Update()
    {
        base.Update();
    }
}
