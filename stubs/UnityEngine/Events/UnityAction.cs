// Stand-in for Unity's UnityEngine.Events.UnityAction delegates (no argument and one argument, as the code uses them).
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
