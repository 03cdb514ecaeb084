// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser: the signed-in player of the game service (implemented by
// the game-services stand-in).
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
    }
}
