// Stand-in for Native Audio (E7.Native.NativeAudio): no audio device, so a loaded clip's Play prints
// "[sound] <clip name>".
using System;
using UnityEngine;

namespace E7.Native
{
    /// <summary>
    /// Initialize ignores its options, and Play prints the clip's name and plays nothing, unlike
    /// Native Audio, which sounds it.
    /// </summary>
    public static class NativeAudio
    {
        public class InitializationOptions
        {
            public int androidAudioTrackCount;
        }

        public static void Initialize(InitializationOptions options)
        {
        }

        public static DeviceAudioInformation GetDeviceAudioInformation()
        {
            return new DeviceAudioInformation();
        }

        public static NativeAudioPointer Load(AudioClip clip)
        {
            return new NativeAudioPointer(clip);
        }
    }

    public class DeviceAudioInformation
    {
        public override string ToString()
        {
            return "no native audio device";
        }
    }

    public class NativeAudioPointer
    {
        readonly AudioClip clip;

        internal NativeAudioPointer(AudioClip clip)
        {
            this.clip = clip;
        }

        public NativeAudioController Play()
        {
            Console.WriteLine("[sound] " + clip.name);
            return new NativeAudioController();
        }
    }

    public class NativeAudioController
    {
    }
}
