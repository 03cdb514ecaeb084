// Stand-in for EasyMobile's settings asset (EasyMobile.EM_Settings, Achievement): no achievements
// are configured.
namespace EasyMobile
{
    public static class EM_Settings
    {
        public static readonly GameServicesSettings GameServices = new GameServicesSettings();
    }

    public class GameServicesSettings
    {
        public Achievement[] Achievements { get; } = new Achievement[0];
    }

    public class Achievement
    {
        public string Name { get; private set; }
    }
}
