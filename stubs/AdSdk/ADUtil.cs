// Stand-in for the closed ad SDK's set-up class (Ad.ADUtil): keeps what Init is handed; the
// collector receives the SDK's ad events (request, loaded, fail, show, close). Timing runs on
// Engine.Schedule, so OnUpdate has nothing to drive.
using System;
using UnityEngine;

namespace Ad
{
    public delegate void AdEventCollector(string strEvent, string source, string unit, string reason, double loadSec, long game, long fcnt, long ftotal, string scene, string group);

    public static class ADUtil
    {
        public static Action<bool> calleeVideoStateChange;

        static AdEventCollector collector;

        public static void Init(GameObject root, int width, int height, float dpi, Action<Action> pipeline, Func<Camera> fetchCamera, AdEventCollector collect, string country, int standDpi, bool debug)
        {
            collector = collect;
        }

        public static void OnUpdate(float realtime)
        {
        }

        internal static void Collect(string strEvent, string scene, string unit, string reason)
        {
            if (collector != null)
            {
                collector(strEvent, "adsdk", unit, reason, -1, -1, 0, 0, scene, "");
            }
        }
    }
}
