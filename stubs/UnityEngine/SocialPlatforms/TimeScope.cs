// Stand-in for Unity's UnityEngine.SocialPlatforms.TimeScope: the period a leaderboard covers.
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
        Today = 0,
        Week = 1,
        AllTime = 2
    }
}
