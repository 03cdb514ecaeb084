/*
 * Plays named sound effects through native audio when a preloaded pointer exists. It falls back to
 * MasterAudio when no pointer exists or when native playback throws. Start initializes native
 * audio first, then loads one clip per child object into audioPointers, keyed by the child's name.
 * The fallback passes the same name string to MasterAudio.PlaySound, so child names double as
 * MasterAudio sound names.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using E7.Native;
using System;

public class FasterSoundController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, which is kept across scene loads.
    /// </summary>
    public static FasterSoundController Instance;
    private Dictionary<string, NativeAudioPointer> audioPointers;
    private NativeAudioController nativeAudioController;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    void Start()
    {
        Initialize();
        loadAudioClips();
    }

    /// <summary>
    /// 播放已加载的音频片段，没有对应的原生音频或播放出错时，会走MasterAudio的播放方式
    /// </summary>
    /// <param name="name">Name.</param>
    public void PlayAudio(string name) {
        if (RealDevice()) {
            // audioPointers stays null until Start has run, so any call made earlier goes to
            // MasterAudio.
            if (audioPointers != null && audioPointers.ContainsKey(name))
            {
                try
                {
                    // Holds only the controller of the most recent play; each call overwrites it.
                    nativeAudioController = audioPointers[name].Play();
                }
                catch (Exception ex) {
                    Debug.LogWarning(ex.ToString());
                    Debug.LogWarning("exception occor will fall back to master audio");
                    MasterAudio.PlaySound(name);
                }
            }
            else {
                MasterAudio.PlaySound(name);
            }
        }
        else {
            MasterAudio.PlaySound(name);
        }
    }

    /// <summary>
    /// 初始化本地DLL对象.
    /// </summary>
    public void Initialize()
    {
        var deviceInfo = NativeAudio.GetDeviceAudioInformation();
        Debug.Log("Android audio information : " + deviceInfo);
        // Requests two native audio tracks on Android.
        var options = new NativeAudio.InitializationOptions()
        {
            androidAudioTrackCount = 2
        };
        NativeAudio.Initialize(options);
    }

    /// <summary>
    /// 游戏一开始的时候加载音频资源片段.
    /// </summary>
    private void loadAudioClips() {
        audioPointers = new Dictionary<string, NativeAudioPointer>();
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            AudioClipHoder ach = go.GetComponent<AudioClipHoder>();

            Debug.Log("name is :" + go.name + " audio clip is :" + ach.GetClip());
            LoadAudioClip(go.name, ach.GetClip());
        }
    }

    private bool RealDevice() {
        return !NotRealDevice();
    }

    /// <summary>
    /// 当前设备是否按非真实设备处理，目前总是按真实设备处理.
    /// </summary>
    public bool NotRealDevice() {
        return false;
    }

    private void LoadAudioClip(string name, AudioClip ac) {
        if (NotRealDevice()) {
            return;
        }
        // Duplicate child names overwrite each other: the later child's clip replaces the earlier
        // pointer.
        audioPointers[name] = NativeAudio.Load(ac);
    }
}
