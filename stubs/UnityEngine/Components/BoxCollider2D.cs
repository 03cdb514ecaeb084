// Stand-in for Unity's UnityEngine.BoxCollider2D: no physics; see Collider2D.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
    }
}
