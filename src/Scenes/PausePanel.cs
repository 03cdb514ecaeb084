// The pause menu of a play screen (PauseController, or DokuGamePauseController in ColorDoku), hidden until opened: the
// music on/off icons in its first child, "Menu", which scales out before the menu closes. The caller adds the buttons.
using UnityEngine;

public static class PausePanel
{
    public static T Build<T>(GameObject canvas, string name, PlayController playController, out GameObject menu)
        where T : PauseController
    {
        var pause = SceneKit.Add<T>(name, canvas, false);
        SceneKit.FullScreen(pause.gameObject);
        menu = SceneKit.Object("Menu", pause.gameObject);
        SceneKit.Wire(pause, "playmanager", playController);
        SceneKit.Wire(pause, "MusicIcon", SceneKit.Object("MusicIcon", menu));
        SceneKit.Wire(pause, "MusicCloseIcon", SceneKit.Object("MusicCloseIcon", menu, false));
        return pause;
    }
}
