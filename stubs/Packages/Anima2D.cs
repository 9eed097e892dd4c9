// Stand-in for the Anima2D package: a SpriteMesh asset and the SpriteMeshInstance that shows one
// (src/CYogaCharacter.cs swaps the meshes of a pose model's costume). Nothing is drawn.
namespace Anima2D
{
    public class SpriteMesh : UnityEngine.Object
    {
    }

    public class SpriteMeshInstance : UnityEngine.MonoBehaviour
    {
        SpriteMesh mSpriteMesh;

        public SpriteMesh spriteMesh
        {
            get { return mSpriteMesh; }
            set { mSpriteMesh = value; }
        }
    }
}
