// Stand-in for the closed ad SDK's native ad handle (Ad.INativeWrapper): Dispose closes the native
// ad; UseCustomUI tells whether the game's own template draws it.
namespace Ad
{
    public interface INativeWrapper
    {
        void Dispose();

        bool UseCustomUI();
    }
}
