/*
 * Holds one pose instance's animator, hair renderer with offsets per hair index, and costume mesh
 * slots.
 */
using UnityEngine;

public class CYogaObj : MonoBehaviour
{
    public Animator mpAnimator;
    public Vector2[] mHairVec2;
    public SpriteRenderer mpHair;
    public Anima2D.SpriteMeshInstance[] mCos;
}
