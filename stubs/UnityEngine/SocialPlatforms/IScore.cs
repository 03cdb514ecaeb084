// Stand-in for Unity's UnityEngine.SocialPlatforms.IScore: a score on a leaderboard (implemented by the game-services
// stand-in).
namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
    }
}
