// Stand-in for I2 Localization's namespace (I2.Loc): the game imports it and calls nothing from it,
// so it holds only its manager class, empty.
namespace I2.Loc
{
    public static class LocalizationManager
    {
    }
}
