// Stand-in for Unity's UnityEngine.SocialPlatforms.IScore: a score on a leaderboard (the game-services stand-in
// reports none).
namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
    }
}
