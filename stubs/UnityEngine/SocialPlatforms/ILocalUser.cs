// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser: the signed-in player (implemented by the game-services
// stand-in).
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
    }
}
