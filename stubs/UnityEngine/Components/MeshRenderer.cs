// Stand-in for Unity's UnityEngine.MeshRenderer (e.g. the renderer of a 3D TextMeshPro text).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
