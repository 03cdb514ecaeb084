// Stand-in for Unity's UnityEngine.CanvasGroup: a UI subtree's group settings; the code only holds references to it
// (the Audience Network AdChoices stand-in), so it has no members of its own.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
    }
}
