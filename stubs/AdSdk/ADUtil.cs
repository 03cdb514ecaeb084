// Stand-in for the closed ad SDK's set-up class (Ad.ADUtil): Init and the video state callback are
// only taken, since no ad event or state change comes from a service. Timing runs on
// Engine.Schedule, so OnUpdate has nothing to drive.
using System;
using UnityEngine;

namespace Ad
{
    public delegate void AdEventCollector(string strEvent, string source, string unit, string reason, double loadSec, long game, long fcnt, long ftotal, string scene, string group);

    public static class ADUtil
    {
        public static Action<bool> calleeVideoStateChange;

        public static void Init(GameObject root, int width, int height, float dpi, Action<Action> pipeline, Func<Camera> fetchCamera, AdEventCollector collect, string country, int standDpi, bool debug)
        {
        }

        public static void OnUpdate(float realtime)
        {
        }
    }
}
