/*
 * Holds the shared logging context for analytics in a singleton that survives scene loads. It
 * keeps the current scene, game type and mode, ad position and clickability flags. It also keeps
 * objects whose string fields are fixed labels for ad results, props, ad placements, game types
 * and modes. The first LogModel to wake builds those label objects, and other classes read them
 * through Instance. SetGameTypeMode maps a scene name and that game's current model to the type
 * and mode labels. SetGiftLevel derives the two clickable flags from the current grade and a count
 * string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

/// <summary>
/// Fixed labels for how an ad ended; each field holds its own name.
/// </summary>
public class AdResult {
    public string unload;
    public string interrupt;
    public string complete;

    public AdResult(){
        unload = "unload";
        interrupt = "interrupt";
        complete = "complete";
    }
}

/// <summary>
/// Fixed prop labels; each field holds its own name, set in the constructor.
/// </summary>
public class PropName{
    public string thunder;
    public string magnet;
    public string cancel;
    public string freeze;
    public string stick;
    public string boom;

    public PropName(){
        thunder = "thunder";
        magnet = "magnet";
        boom = "boom";
        cancel = "cancel";
        freeze = "freeze";
        stick = "stick";
    }
}

/// <summary>
/// Ad placement labels. Several values differ from the field names: nativeGameOver is "game_over"
/// and stageInter is "stagepop".
/// </summary>
public class AdPos{
    public string revive;
    public string bonus_double;
    public string play_free_star;
    public string gift;
    public string store;
    public string sign;
    public string level;
    public string nativeGameOver;
    public string interOverReplay;
    public string interOverHome;
    public string stage;
    public string home;
    public string gameOverGift;
    public string dokuLevelPanel;
    public string interPauseReplay;
    public string storePop;
    public string stageInter;
    public string stageBoxPop;

    public AdPos(){
        revive = "revive";
        bonus_double = "bonus_double";
        play_free_star = "play_free_star";
        gift = "gift";
        store = "store";
        storePop = "store_pop";
        sign = "sign";
        level = "level";
        nativeGameOver = "game_over";
        interOverReplay = "game_over_replay";
        interPauseReplay = "pause_replay";
        interOverHome = "game_over_return_home";
        stage = "stage_gift";
        home = "home";
        gameOverGift = "game_over_gift";
        dokuLevelPanel = "level_panel";
        stageInter = "stagepop";
        stageBoxPop = "stageBoxPop";
    }
}

/// <summary>
/// Game type labels for ad events; storePop holds "store_pop".
/// </summary>
public class AdGameType{
    public string gift;
    public string store;
    public string home;
    public string sign;
    public string storePop;

    public AdGameType(){
        gift = "gift";
        store = "store";
        home = "home";
        sign = "sign";
        storePop= "store_pop";
    }
}

/// <summary>
/// Every mode label here is "all".
/// </summary>
public class AdGamemode{
    public string gift;
    public string store;
    public string home;
    public string sign;
    public string storePop;

    public AdGamemode(){
        gift = "all";
        store = "all";
        home = "all";
        sign = "all";
        storePop = "all";
    }
}

public class LogModel : MonoBehaviour
{
    /// <summary>
    /// Null until the first LogModel wakes.
    /// </summary>
    public static LogModel Instance;

    public bool giftClickable;
    public bool levelClickable;

    public string originHome;
    public string storeOrigin;

    public string gametype;
    public string gamemode;
    /// <summary>
    /// Current ad placement label. PauseController sets it to the pause replay placement before it
    /// reloads a scene.
    /// </summary>
    public string adPos;
    public string sceneName;

    /// <summary>
    /// These label objects exist only on the kept instance, built in its Awake.
    /// </summary>
    public AdResult adResultStatus;
    public PropName propName;
    public AdPos adPosition;
    public AdGameType adGameType;
    public AdGamemode adGamemode;


    /// <summary>
    /// Only the first instance assigns Instance and builds the label objects. A later copy, made
    /// when its scene loads again, is destroyed with its object.
    /// </summary>
    void Awake()
    {
        if(Instance == null){
            Instance = this;
            Instance.adResultStatus = new AdResult();
            Instance.propName = new PropName();
            Instance.adPosition = new AdPos();
            Instance.adGameType = new AdGameType();
            Instance.adGamemode = new AdGamemode();
            // Each scene that loads tags later events with its game type and mode.
            SceneManager.sceneLoaded += (scene, mode) => LogController.InstantiateLogAndAdObject();
        }else if(Instance != this){
            Destroy(gameObject);
            return;
        }
        // Only the kept instance reaches here, because a duplicate returns right after Destroy.
        DontDestroyOnLoad(this);
        UnityMainThreadDispatcher.Instance();
    }

    public void SetGiftLevel(){
        // CurrentGrade indexes gradeList, so it must be in range. levelClickable is true only when
        // this grade's time equals CurrentGradePlayTime. giftClickable is true only when
        // GetWFCntStr returns null.
        Grade grade = ApplicationModel.gradeList[ApplicationModel.CurrentGrade];
        if(grade.time ==  ApplicationModel.CurrentGradePlayTime){
            Instance.levelClickable = true;
        }else{
            Instance.levelClickable = false;
        }
        if(ApplicationModel.GetWFCntStr() == null) {
            Instance.giftClickable = true;
        }else{
            Instance.giftClickable = false;
        }
    }

    /// <summary>
    /// Example: the rings scene with the endless ring model gives LogGameRingType and
    /// LogEndLessMode. The 3-match scene and any unlisted name update only sceneName and leave type
    /// and mode as they were.
    /// </summary>
    public void SetGameTypeMode(string _sceneName){
        Instance.sceneName = _sceneName;

        if(Instance.sceneName == GameFinalData.CubesSceneName){
            Instance.gametype = GameFinalData.LogGameCubesType;
            if(ApplicationCubesModel.CurrentModel == CubeFinalData.ModelEndlessName){
                Instance.gamemode = GameFinalData.LogEndLessMode;
            }else{
                Instance.gamemode = GameFinalData.LogChallengeMode;
            }
        }else if(Instance.sceneName == GameFinalData.LapsSceneName){
            Instance.gametype = GameFinalData.LogGameLapsType;
            if(ApplicationLapsModel.CurrentModel == LapsFinalData.ModelEndlessName){
                Instance.gamemode = GameFinalData.LogEndLessMode;
            }else{
                Instance.gamemode = GameFinalData.LogChallengeMode;
            }
        }else if(Instance.sceneName == GameFinalData.RingsSceneName){
            Instance.gametype = GameFinalData.LogGameRingType;
            if(ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName){
                Instance.gamemode = GameFinalData.LogEndLessMode;
            }else{
                Instance.gamemode = GameFinalData.LogChallengeMode;
            }
        }else if(Instance.sceneName == GameFinalData.Color3MatchSceneName){

        }else if(Instance.sceneName == "Home") {
            // Home uses the literal labels "home" and "all" rather than GameFinalData constants.
            Instance.gamemode = "home";
            Instance.gametype = "all";
        }
    }


}
