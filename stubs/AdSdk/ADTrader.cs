// Stand-in for the closed ad SDK's placement trader (global ADTrader) behind CalnebexBroker: no ad
// service is reached. Deploy reads the placements of Resources/Json/cfg/AdCfg (a JSON object
// {"placement": "inter|reward|banner|native", ...}); Load or Show of a placement not deployed fails.
// A load succeeds on a later frame; a show opens on a later frame and closes on the next one; a
// rewarded show reports the reward (callback true) as it closes; a banner load puts the banner up
// until HideBanner. Prints one "[ad] ..." line per load result, show and close.
// Test switches (a test's own call only, each reset after use):
//   ADTrader.FailNextLoad = "No Fill";  the next Load fails with that reason (the placement is not ready)
//   ADTrader.SkipNextVideo = true;      the next rewarded show is skipped (callback false)
using System;
using System.Collections.Generic;
using Ad;
using Newtonsoft.Json;
using UnityEngine;

public class ADTrader
{
    public static readonly ADTrader inst = new ADTrader();

    public static string FailNextLoad;

    public static bool SkipNextVideo;

    class Placement
    {
        public string type;
        public bool ready;
        public int request;
    }

    readonly Dictionary<string, Placement> placements = new Dictionary<string, Placement>();

    public void Deploy(string json)
    {
        placements.Clear();
        foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, string>>(json))
        {
            placements[pair.Key] = new Placement { type = pair.Value };
        }
    }

    public void Load(string scene)
    {
        Placement p = Find(scene);
        if (p == null)
        {
            Console.WriteLine("[ad] load failed " + scene + ": unknown placement");
            return;
        }
        if (p.ready)
        {
            return;
        }
        // Only the latest request counts, so a load asked again (or one dropped by Engine.Reset)
        // is simply requested anew.
        int request = ++p.request;
        string failure = FailNextLoad;
        FailNextLoad = null;
        Engine.Schedule(() =>
        {
            if (p.request != request)
            {
                return;
            }
            if (failure != null)
            {
                Console.WriteLine("[ad] load failed " + scene + ": " + failure);
                return;
            }
            p.ready = true;
            Console.WriteLine(p.type == "banner" ? "[ad] show " + scene : "[ad] loaded " + scene);
        });
    }

    public void Show(string scene, Action onClose)
    {
        Play(scene, false, rewarded => onClose?.Invoke());
    }

    public void Show(string scene, Action<bool> onResult)
    {
        Play(scene, true, rewarded => onResult?.Invoke(rewarded));
    }

    public bool IsAvaiable(string scene)
    {
        Placement p = Find(scene);
        return p != null && p.ready;
    }

    public string SceneState(string scene)
    {
        Placement p = Find(scene);
        return p == null ? "None" : p.ready ? "Ready" : "Idle";
    }

    public void HideBanner(string scene)
    {
        Placement p = Find(scene);
        if (p == null)
        {
            return;
        }
        p.request++;
        if (p.ready)
        {
            Console.WriteLine("[ad] close " + scene);
        }
        p.ready = false;
    }

    public void ShowNative(string scene, Action<INativeWrapper> onShow)
    {
        if (!StartShow(scene))
        {
            return;
        }
        Engine.Schedule(() =>
        {
            Console.WriteLine("[ad] show " + scene);
            onShow?.Invoke(new NativeWrapper(scene));
        });
    }

    Placement Find(string scene)
    {
        Placement p;
        return scene != null && placements.TryGetValue(scene, out p) ? p : null;
    }

    bool StartShow(string scene)
    {
        Placement p = Find(scene);
        if (p == null || !p.ready)
        {
            Console.WriteLine("[ad] show failed " + scene + ": not ready");
            return false;
        }
        p.ready = false;
        return true;
    }

    // Opens on a later frame and closes on the next one; a video reports whether it was watched.
    void Play(string scene, bool video, Action<bool> onClose)
    {
        if (!StartShow(scene))
        {
            return;
        }
        bool rewarded = !(video && SkipNextVideo);
        if (video)
        {
            SkipNextVideo = false;
        }
        Engine.Schedule(() =>
        {
            Console.WriteLine("[ad] show " + scene);
            Engine.Schedule(() =>
            {
                if (video)
                {
                    Console.WriteLine((rewarded ? "[ad] reward " : "[ad] skip ") + scene);
                }
                Console.WriteLine("[ad] close " + scene);
                onClose(rewarded);
            });
        });
    }

    class NativeWrapper : INativeWrapper
    {
        string scene;

        public NativeWrapper(string scene)
        {
            this.scene = scene;
        }

        public void Dispose()
        {
            if (scene != null)
            {
                Console.WriteLine("[ad] close " + scene);
                scene = null;
            }
        }

        // Native units are drawn by the game's own template (FBNativeAd).
        public bool UseCustomUI()
        {
            return true;
        }
    }
}
