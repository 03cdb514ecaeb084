// Stand-in for Unity's UnityEngine.SocialPlatforms.IUserProfile: a player of the game service.
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }
}
