using DarkTonic.MasterAudio;

/// <summary>
/// One-shot sound effects by name ("button", "flystar", ...). Silent while the music switch
/// (ApplicationModel.openMusic) is off.
/// </summary>
public class MusicController
{
    public static void PlaySoundByName(string name)
    {
        if (!ApplicationModel.openMusic)
        {
            return;
        }
        // FasterSoundController plays through Native Audio where it can; before one exists,
        // Master Audio plays the sound directly.
        if (FasterSoundController.Instance != null)
        {
            FasterSoundController.Instance.PlayAudio(name);
        }
        else
        {
            MasterAudio.PlaySound(name);
        }
    }
}
