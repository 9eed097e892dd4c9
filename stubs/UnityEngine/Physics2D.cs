// Stand-in for Unity's 2D physics as the touch code uses it: Physics2D.Raycast, RaycastHit2D, Collider2D, BoxCollider2D.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider; // null when nothing was hit
    }

    public static class Physics2D
    {
        // The hit is the live, enabled collider whose box (position +- size / 2) holds origin; the last created wins.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D tHit = new RaycastHit2D();
            foreach (GameObject tGo in Engine.sObjects)
            {
                if (tGo.mDestroyed || !tGo.activeInHierarchy || tGo.IsPrefab) continue;
                foreach (Collider2D tCollider in tGo.GetComponents<Collider2D>())
                {
                    if (!tCollider.enabled || !Contains(tCollider, origin)) continue;
                    if (tHit.collider == null || tCollider.mSerial > tHit.collider.mSerial) tHit.collider = tCollider;
                }
            }
            return tHit;
        }

        static bool Contains(Collider2D tCollider, Vector2 tPoint)
        {
            Vector2 tSize = tCollider is BoxCollider2D tBox ? tBox.size : new Vector2(1, 1);
            Vector3 tCenter = tCollider.transform.position;
            return System.Math.Abs(tPoint.x - tCenter.x) <= tSize.x / 2 && System.Math.Abs(tPoint.y - tCenter.y) <= tSize.y / 2;
        }
    }
}
