// Stand-in for Unity's UnityEngine.SocialPlatforms.TimeScope: the period a leaderboard covers.
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
        Week = 1
    }
}
