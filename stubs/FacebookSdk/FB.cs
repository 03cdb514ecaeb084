// Stand-in for the Facebook SDK's namespace (Facebook.Unity): the game imports it and calls nothing
// from it, so it holds only its entry class, empty.
namespace Facebook.Unity
{
    public static class FB
    {
    }
}
