// Stand-in for EasyMobile's runtime set-up (EasyMobile.RuntimeManager): Init marks the modules ready.
namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;

        public static bool IsInitialized()
        {
            return initialized;
        }

        public static void Init()
        {
            initialized = true;
        }
    }
}
