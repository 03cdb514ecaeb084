/*
 * Exposes one inspector-assigned AudioClip, which FasterSoundController reads for each child.
 */
using UnityEngine;

public class AudioClipHoder : MonoBehaviour
{

    [SerializeField]
    private AudioClip clip;

    public AudioClip GetClip() {
        return clip;
    }
}
