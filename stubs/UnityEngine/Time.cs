// Stand-in for Unity's UnityEngine.Time: the engine's frames of Engine.FrameTime advance game time and real time (which
// Engine.Pause also advances); timeSinceLevelLoad restarts at each scene load. Real time read off the main thread
// throws, as in Unity.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float realtimeSinceStartup
        {
            get
            {
                if (System.Environment.CurrentManagedThreadId != Engine.MainThread)
                {
                    throw new System.InvalidOperationException(
                        "get_realtimeSinceStartup can only be called from the main thread.");
                }
                return (float)Engine.RealTime;
            }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(Engine.GameTime - Engine.LevelLoadTime); }
        }

        public static int frameCount
        {
            get { return Engine.FrameCount; }
        }
    }
}
