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

    const string Idle = "Idle";
    const string Loading = "Loading";
    const string Ready = "Ready";
    const string Showing = "Showing";
    const string Failed = "Failed";

    class Placement
    {
        public string type;
        public string state = Idle;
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
        if (p.state == Ready)
        {
            return;
        }
        // Only the latest request counts, so a load asked again (or one dropped by Engine.Reset)
        // is simply requested anew.
        int request = ++p.request;
        string failure = FailNextLoad;
        FailNextLoad = null;
        p.state = Loading;
        ADUtil.Collect("request", scene, p.type, "");
        Engine.Schedule(() =>
        {
            if (p.request != request || p.state != Loading)
            {
                return;
            }
            if (failure != null)
            {
                p.state = Failed;
                Console.WriteLine("[ad] load failed " + scene + ": " + failure);
                ADUtil.Collect("fail", scene, p.type, failure);
                return;
            }
            p.state = Ready;
            Console.WriteLine(p.type == "banner" ? "[ad] show " + scene : "[ad] loaded " + scene);
            ADUtil.Collect("loaded", scene, p.type, "");
            if (p.type == "reward" && ADUtil.calleeVideoStateChange != null)
            {
                ADUtil.calleeVideoStateChange(true);
            }
        });
    }

    public void Show(string scene, Action onClose)
    {
        Placement p = StartShow(scene);
        if (p == null)
        {
            return;
        }
        Engine.Schedule(() =>
        {
            Console.WriteLine("[ad] show " + scene);
            Engine.Schedule(() =>
            {
                EndShow(scene, p);
                if (onClose != null)
                {
                    onClose();
                }
            });
        });
    }

    public void Show(string scene, Action<bool> onResult)
    {
        Placement p = StartShow(scene);
        if (p == null)
        {
            return;
        }
        bool rewarded = !SkipNextVideo;
        SkipNextVideo = false;
        Engine.Schedule(() =>
        {
            Console.WriteLine("[ad] show " + scene);
            Engine.Schedule(() =>
            {
                Console.WriteLine((rewarded ? "[ad] reward " : "[ad] skip ") + scene);
                EndShow(scene, p);
                if (onResult != null)
                {
                    onResult(rewarded);
                }
            });
        });
    }

    public bool IsAvaiable(string scene)
    {
        Placement p = Find(scene);
        return p != null && p.state == Ready;
    }

    public string SceneState(string scene)
    {
        Placement p = Find(scene);
        return p == null ? "None" : p.state;
    }

    public void HideBanner(string scene)
    {
        Placement p = Find(scene);
        if (p == null)
        {
            return;
        }
        p.request++;
        if (p.state == Ready)
        {
            Console.WriteLine("[ad] close " + scene);
        }
        p.state = Idle;
    }

    public void ShowNative(string scene, Action<INativeWrapper> onShow)
    {
        Placement p = StartShow(scene);
        if (p == null)
        {
            return;
        }
        Engine.Schedule(() =>
        {
            Console.WriteLine("[ad] show " + scene);
            if (onShow != null)
            {
                onShow(new NativeWrapper(() => EndShow(scene, p)));
            }
        });
    }

    Placement Find(string scene)
    {
        Placement p;
        return scene != null && placements.TryGetValue(scene, out p) ? p : null;
    }

    Placement StartShow(string scene)
    {
        Placement p = Find(scene);
        if (p == null || p.state != Ready)
        {
            Console.WriteLine("[ad] show failed " + scene + ": not ready");
            return null;
        }
        p.state = Showing;
        ADUtil.Collect("show", scene, p.type, "");
        if (p.type == "reward" && ADUtil.calleeVideoStateChange != null)
        {
            ADUtil.calleeVideoStateChange(false);
        }
        return p;
    }

    void EndShow(string scene, Placement p)
    {
        if (p.state == Showing)
        {
            p.state = Idle;
        }
        Console.WriteLine("[ad] close " + scene);
        ADUtil.Collect("close", scene, p.type, "");
    }

    class NativeWrapper : INativeWrapper
    {
        Action onDispose;

        public NativeWrapper(Action onDispose)
        {
            this.onDispose = onDispose;
        }

        public void Dispose()
        {
            if (onDispose != null)
            {
                onDispose();
                onDispose = null;
            }
        }

        // Native units are drawn by the game's own template (FBNativeAd).
        public bool UseCustomUI()
        {
            return true;
        }
    }
}
