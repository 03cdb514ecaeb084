// Stand-in for Unity's UnityEngine.Collider2D: no physics (the code computes its own hits); only enabled, from
// Behaviour.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
