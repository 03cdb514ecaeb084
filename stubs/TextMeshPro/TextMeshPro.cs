// Stand-in for TextMeshPro's TMPro.TextMeshPro: a text in the 3D world; its sorting order is that of the MeshRenderer
// on the same object, as in Unity.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
