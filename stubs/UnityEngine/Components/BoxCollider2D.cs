// Stand-in for Unity's UnityEngine.BoxCollider2D: no physics (the code computes its own hits); only enabled, from
// Behaviour.
namespace UnityEngine
{
    public class BoxCollider2D : Behaviour
    {
    }
}
