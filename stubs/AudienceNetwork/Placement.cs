// The load and show of one Audience Network ad, shared by its ad classes (AdView, InterstitialAd,
// RewardedVideoAd, NativeAd): a load reports on a later frame; an interstitial or video is shown
// once a load, its impression on a later frame and its close on the next one; a banner or native ad
// stays up from its impression until Dispose. A disposed ad reports nothing more.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    internal class Placement
    {
        readonly string id;
        bool loaded;
        bool disposed;
        string kind;

        internal Placement(string id)
        {
            this.id = id;
        }

        internal bool Valid
        {
            get { return loaded && !disposed; }
        }

        internal void Load(Action onLoaded, Action<string> onFailed)
        {
            string failure = AdSettings.FailNextLoad;
            AdSettings.FailNextLoad = null;
            Engine.Schedule(() =>
            {
                if (disposed)
                {
                    return;
                }
                if (failure != null)
                {
                    Console.WriteLine("[ad] load failed facebook " + id + ": " + failure);
                    onFailed(failure);
                    return;
                }
                Console.WriteLine("[ad] loaded facebook " + id);
                loaded = true;
                onLoaded();
            });
        }

        // An interstitial (onComplete null) or a rewarded video, which completes unless skipped.
        internal void Show(Action onImpression, Action onComplete, Action onClosed)
        {
            if (!Valid)
            {
                return;
            }
            loaded = false;
            bool skip = onComplete != null && AdSettings.SkipNextVideo;
            if (onComplete != null)
            {
                AdSettings.SkipNextVideo = false;
            }
            Engine.Schedule(() =>
            {
                if (disposed)
                {
                    return;
                }
                Console.WriteLine("[ad] show facebook " + id);
                onImpression();
                Engine.Schedule(() =>
                {
                    if (disposed)
                    {
                        return;
                    }
                    if (onComplete != null)
                    {
                        Console.WriteLine((skip ? "[ad] skip facebook " : "[ad] reward facebook ") + id);
                        if (!skip)
                        {
                            onComplete();
                        }
                    }
                    Console.WriteLine("[ad] close facebook " + id);
                    onClosed();
                });
            });
        }

        // A banner or native ad ("banner", "native"), put up once.
        internal void Put(string kind, string where, Action onImpression)
        {
            if (!Valid || this.kind != null)
            {
                return;
            }
            this.kind = kind;
            Console.WriteLine("[ad] show facebook " + kind + " " + id + where);
            Engine.Schedule(() =>
            {
                if (!disposed)
                {
                    onImpression();
                }
            });
        }

        internal void Dispose()
        {
            if (kind != null && !disposed)
            {
                Console.WriteLine("[ad] close facebook " + kind + " " + id);
            }
            disposed = true;
        }
    }
}
