/*
 * Pause screen that adds a level-select action, handing control to ColorDokuGameManager's level
 * panel.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DokuGamePauseController : PauseController
{
   

    public void OnClickedSelectLevel()
    {
        ColorDokuGameManager.Instance.OnClickReturnLevelPanel();
    }
  
}
