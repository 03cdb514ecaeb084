/// <summary>
/// One-shot sound effects by name ("button", "flystar", ...), played by FasterSoundController.
/// Silent while the music switch (ApplicationModel.openMusic) is off.
/// </summary>
public class MusicController
{
    public static void PlaySoundByName(string name)
    {
        if (!ApplicationModel.openMusic)
        {
            return;
        }
        FasterSoundController.Instance.PlayAudio(name);
    }
}
