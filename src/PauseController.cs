/*
 * Runs the in-game pause panel: a music toggle kept in prefs, plus buttons to continue, return
 * home or replay the current scene. The inherited clickable flag lets only the first press among
 * those three buttons act until the panel is disabled or enabled again. Each of these buttons logs
 * its click. Per-game bookkeeping is chosen by the scene name stored in LogModel.
 */
using UnityEngine;
using DG.Tweening;

public class PauseController : GameParentScript
{
    [SerializeField]
    private PlayController playmanager;
    [SerializeField]
    private GameObject MusicIcon;
    [SerializeField]
    private GameObject MusicCloseIcon;

    public void MusicButtonClick() {
        MusicController.PlaySoundByName("button");
        LogController.PauseMusicClick();
        // The pref stores the inverse: 0 is saved when music turns on and 1 when it turns off.
        // This toggle does not check clickable.
        if(ApplicationModel.openMusic == false){
            MusicIcon.SetActive(true);
            MusicCloseIcon.SetActive(false);
            ApplicationModel.openMusic = true;
            GameUtils.SavePrefInt(GameFinalData.musicOpenKey,0);
        }else{
            MusicIcon.SetActive(false);
            MusicCloseIcon.SetActive(true);
            ApplicationModel.openMusic = false;
            GameUtils.SavePrefInt(GameFinalData.musicOpenKey,1);
        }

    }

    public void OnEnable() {
        clickable = true;
        LogController.PauseIn();
        if(ApplicationModel.openMusic == false){
            MusicIcon.SetActive(false);
            MusicCloseIcon.SetActive(true);
        }else{
            MusicIcon.SetActive(true);
            MusicCloseIcon.SetActive(false);
        }
    }

    public void BackHomeButtonClick()
    {
        if(!clickable) {
            return;
        }

        clickable = false;
        MusicController.PlaySoundByName("button");
        LogController.PauseReturnHomeClick();

        // Seconds since the scene loaded are logged both as pause-to-home time and as drop-out
        // time for the game in LogModel.sceneName.
        var time = Time.timeSinceLevelLoad;
        LogController.PauseReturnHomeTime(time);
        LogController.LogGameTypeDropOutTime(time,LogModel.Instance.sceneName);
        ElementMoveOut().OnComplete(()=>{
            LoadSceneUtils.GetInstance().LoadAync("Home");
        });
    }

    public Tween ElementMoveOut(){
        // Shrinks the first child to 30% scale, not zero, over 0.3 s; callers act in OnComplete.
        return transform.GetChild(0).DOScale(new Vector3(0.3f,0.3f,0.3f),0.3f);
    }

    public void ReturnGame(){
        ElementMoveOut().OnComplete(()=>{
            this.gameObject.SetActive(false);
            // The panel is hidden before play resumes through the play controller.
            playmanager.BackGameOption();
        });
    }

    public void CloseButtonClick()
    {
        if(!clickable) {
            return;
        }

        clickable = false;
        MusicController.PlaySoundByName("button");
        LogController.PauseContinueClick();
        ReturnGame();
    }

    public void ReStartGameBtnClick()
    {
        if (!clickable){
            return;
        } 

        clickable = false;
        // The elapsed time goes to whichever game's play time matches the stored scene name, and
        // that game's play count rises by one. An unlisted scene skips this bookkeeping.
        var time = Time.timeSinceLevelLoad;
        MusicController.PlaySoundByName("button");
        if (LogModel.Instance.sceneName == GameFinalData.CubesSceneName){
            ApplicationCubesModel.addPlayCubesTimeNotBackHome(time);
            ApplicationModel.CubesPlayTime++;
        }
        if (LogModel.Instance.sceneName == GameFinalData.LapsSceneName){
            ApplicationLapsModel.addPlayLapsTimeNotBackHome(time);
            ApplicationModel.LapsPlayTime++;
        }

        if (LogModel.Instance.sceneName == GameFinalData.RingsSceneName){
            ApplicationRingModel.addPlayRingsTimeNotBackHome(time);
            ApplicationModel.RingsPlayTime++;
        }

        if (LogModel.Instance.sceneName == GameFinalData.ColorPopsSceneName){
            PopsApplicationModel.addPlayPopsTimeNotBackHome(time);
            ApplicationModel.PopsPlayTime++;
        }
        if(LogModel.Instance.sceneName == GameFinalData.Color3MatchSceneName) {
            DualMatchApplicationModel.addPlay3MatchTimeNotBackHome(time);
            ApplicationModel.DualMatchPlayTime++;
        }

        LogController.PauseReplayClick();
        LogController.PauseReplayTime(time);
        // The ad position is set to the pause replay label before the same scene is loaded again.
        LogModel.Instance.adPos = LogModel.Instance.adPosition.interPauseReplay;

        LoadSceneUtils.GetInstance().LoadAync(LogModel.Instance.sceneName);
    }

    public void OnDisable(){
        // Clears the guard so the buttons work the next time the panel opens.
        clickable = true;
    }
}
