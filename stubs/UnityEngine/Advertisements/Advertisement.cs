// Stand-in for Unity Ads' namespace (UnityEngine.Advertisements): the game imports it and calls
// nothing from it, so it holds only its entry class, empty.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
