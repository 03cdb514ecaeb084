// Stand-in for Audience Network's banner size and position (AudienceNetwork.AdSize, AdPosition).
namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    public enum AdPosition
    {
        CUSTOM,
        TOP,
        BOTTOM
    }
}
