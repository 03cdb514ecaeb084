/*
 * Launches a mini-game from a home-screen mode panel whose mode (ENDLESS or CHALLENGE) is set in
 * the Inspector. Each button handler takes a one-shot click guard, records the game as played,
 * fills the scene, game and mode fields, and updates the game's counters and model through a
 * per-game helper; OpenGameScence then loads the scene using those fields. Challenge launches are
 * refused below the unlock grade, and a grade-change subscription shows the description backdrop
 * on the endless panel while challenges are still locked.
 */
using UnityEngine;
using static ApplicationModel;
using TMPro;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class HomeModeController : GameParentScript
{

    /// <summary>
    /// Selects which branch every click handler takes and whether DescBg reacts to grade changes.
    /// </summary>
    [SerializeField]
    public Gamemode gamemodeInt;
    [SerializeField]
    private GameObject DescBg;

    [Serializable]
    public struct GameTypeInfo
    {
        public GameType gameType;

        public Transform gameBg;
        public int TestBOrder;
        public int bxOrder;
        public int allorder;
    }
    [SerializeField]
    private List<GameTypeInfo> gameTypeInfoList;
    public List<Vector3> gametypeBtnBgPosList;

    private string sinceName;
    /// <summary>
    /// game, gamemode, openScence and playTime are filled by a click handler just before
    /// OpenGameScence reads them, so that order must hold.
    /// </summary>
    private string game;
    private string gamemode;
    private string position;
    private string openScence;
    private int playTime;

    public void OnEnable()
    {
        // Re-arms the click guard each time the panel is enabled, since a launch leaves it false.
        clickable = true;
        
        gamemode = "all";
        position = "mode_select";
        // Syncs DescBg with the present grade first; the subscription then covers later changes.
        OnCurrentGradeChange(ApplicationModel.CurrentGrade);
        ApplicationModel.OnCurrentGradeChange += OnCurrentGradeChange;
    }

    public void OnDisable()
    {
        ApplicationModel.OnCurrentGradeChange -= OnCurrentGradeChange;
    }

    public void Awake()
    {
    }

    /// <summary>
    /// Only the ENDLESS panel reacts: its description backdrop shows while the grade is below the
    /// challenge unlock grade and hides once that grade is reached.
    /// </summary>
    public void OnCurrentGradeChange(int grade)
    {
        if (grade >= GameFinalData.ChallengUnlockGrade)
        {
            if (gamemodeInt == Gamemode.ENDLESS) DescBg.SetActive(false);
        }
        else
        {
            if (gamemodeInt == Gamemode.ENDLESS) DescBg.SetActive(true);
        }
    }    

    private void OpenGameScence()
    {
        // Stores the fixed "mode_select" position in the shared log model before any load.
        LogModel.Instance.adPos = position;
        // Routes the first endless Laps launch to the tutorial: playTime is read after the handler
        // increments LapsPlayTime, so a counter reading of 1 marks the first play.
        if(playTime == 1&& game== GameFinalData.LogGameLapsType && gamemode == GameFinalData.LogEndLessMode)
        {
            // Returns early so the regular Laps scene is not also loaded.
            LoadSceneUtils.GetInstance().LoadAync("LapsTutorial");
            return;
        }
        LoadSceneUtils.GetInstance().LoadAync(openScence);
    }

    /// <summary>
    /// Challenge launch of Laps: bumps its play counter, records it as the last game played and
    /// picks the number-of-turns model; the Cubes and Rings Daily helpers follow the same pattern
    /// with their own models.
    /// </summary>
    private void LapsDailyChange()        
    {      
        ApplicationModel.LapsPlayTime++; 
        ApplicationModel.LastPlayGame = GameFinalData.LapsName;
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelNumberOfTrunsName;   
    }

    /// <summary>
    /// Endless launch of Laps, with the same steps as the challenge helper but selecting the
    /// endless model.
    /// </summary>
    private void LapsClassicChange()
    {
        ApplicationModel.LapsPlayTime++; 
        ApplicationModel.LastPlayGame = GameFinalData.LapsName;
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelEndlessName;
    }

    private void CubesDailyChange()
    {
        ApplicationModel.CubesPlayTime++;        
        ApplicationModel.LastPlayGame = GameFinalData.CubesName; 
        ApplicationCubesModel.CurrentModel = CubeFinalData.ModelRotateName;        
    }

    private void CubesClassicChange()
    {
        ApplicationModel.CubesPlayTime++;       
        ApplicationModel.LastPlayGame = GameFinalData.CubesName; 
        ApplicationCubesModel.CurrentModel = CubeFinalData.ModelEndlessName;
    }

    private void RingsDailyChange()
    {
        ApplicationModel.RingsPlayTime++;
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelTimeName;
        ApplicationModel.LastPlayGame = GameFinalData.RingsName; 
    }

    private void RingsClassicChange()
    {
        ApplicationModel.RingsPlayTime++;        
        ApplicationModel.LastPlayGame = GameFinalData.RingsName;
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelEndlessName;
    }

    /// <summary>
    /// Pops and DualMatch only count the play and record the last game; no model is set for them.
    /// </summary>
    private void PopsClassicChange()
    {
        ApplicationModel.PopsPlayTime++;
        ApplicationModel.LastPlayGame = GameFinalData.PopsName;
    }

    private void DualMatchClassicChange()
    {
        ApplicationModel.DualMatchPlayTime++;
        ApplicationModel.LastPlayGame = GameFinalData.DualMatchName;
    }

    public void AddUserPlayGameType(string gametype)
    {
        // Reads the list, adds the type only if absent, and assigns it back so the property setter
        // receives the change; repeat clicks on the same game add nothing.
        List<string> userPlayGameTypeList = ApplicationModel.UserPlayGameTypeList;
        if (!userPlayGameTypeList.Contains(gametype))
        {
            userPlayGameTypeList.Add(gametype);
            ApplicationModel.UserPlayGameTypeList = userPlayGameTypeList;
        }
    }

    public void OnLapsBtnClick()
    {
        DebugUtils.DebugLog("home game btn laps click clickable==" + clickable);
        // The guard blocks double taps from starting two scene loads; it stays false after a
        // successful launch.
        if (!clickable) return;
        clickable = false;
        MusicController.PlaySoundByName("button");
        AddUserPlayGameType(GameFinalData.LogGameLapsType);
        openScence = GameFinalData.LapsSceneName;
        game = GameFinalData.LogGameLapsType;
        switch (gamemodeInt)
        {              
            case Gamemode.ENDLESS:
                gamemode = GameFinalData.LogEndLessMode;
                LapsClassicChange();
                break;                        
            case Gamemode.CHALLENGE:
                if (ApplicationModel.CurrentGrade >= GameFinalData.ChallengUnlockGrade)
                {
                    gamemode = GameFinalData.LogChallengeMode;
                    LapsDailyChange();
                }
                else
                {
                    // Challenge still locked: re-arm the guard and return without loading, so the
                    // player can pick another game.
                    clickable = true;
                    return;
                }
                break;

        }
        // Read after the helper's increment, so OpenGameScence sees the updated count.
        playTime = ApplicationModel.LapsPlayTime;
        OpenGameScence();        
    }

    public void OnCubesBtnClick()
    {
        DebugUtils.DebugLog("home game btn cubes click clickable==" + clickable);
        if (!clickable) return;
        clickable = false;
        MusicController.PlaySoundByName("button");
        AddUserPlayGameType(GameFinalData.LogGameCubesType);
        openScence = GameFinalData.CubesSceneName;
        game = GameFinalData.LogGameCubesType;
        switch (gamemodeInt)
        {
            case Gamemode.ENDLESS:
                gamemode = GameFinalData.LogEndLessMode;
                CubesClassicChange();
                break;
            case Gamemode.CHALLENGE:              
                if  (ApplicationModel.CurrentGrade >= GameFinalData.ChallengUnlockGrade){

                gamemode = GameFinalData.LogChallengeMode;
                CubesDailyChange();

                }else{

                    clickable = true;
                    return;
                }           
                break;
        }
        playTime = ApplicationModel.CubesPlayTime; 
        OpenGameScence();      
    }

    public void OnRingsBtnClick()
    {
        DebugUtils.DebugLog("home game btn rings click clickable==" + clickable);
        if (!clickable) return;
        clickable = false;
        MusicController.PlaySoundByName("button");
        AddUserPlayGameType(GameFinalData.LogGameRingType);
        openScence = GameFinalData.RingsSceneName;
        game = GameFinalData.LogGameRingType;
        switch (gamemodeInt)
        {
            case Gamemode.ENDLESS:
                gamemode = GameFinalData.LogEndLessMode;
                RingsClassicChange();
                break;


            case Gamemode.CHALLENGE:
                if (ApplicationModel.CurrentGrade >= GameFinalData.ChallengUnlockGrade)
                {
                    gamemode = GameFinalData.LogChallengeMode;
                    RingsDailyChange();
                }
                else
                {
                    clickable = true;
                    return;
                }
                break;
        }
        playTime = ApplicationModel.RingsPlayTime; 
        OpenGameScence();    
    }

    public void OnColorPosBtnClick()
    {
        DebugUtils.DebugLog("home game btn pops click clickable==" + clickable);
        if (!clickable) return;
        clickable = false;
        MusicController.PlaySoundByName("button");
        AddUserPlayGameType(GameFinalData.LogGamePopsType);
        openScence = GameFinalData.ColorPopsSceneName;
        game = GameFinalData.LogGamePopsType;
        // Pops offers only the ENDLESS branch, and no unlock check runs here.
        switch (gamemodeInt)
        {
            case Gamemode.ENDLESS:
                gamemode = GameFinalData.LogEndLessMode;
                PopsClassicChange();
                break;
        }
        playTime = ApplicationModel.PopsPlayTime; 
        OpenGameScence();     
    }

    public void OnColorDoKuClick()
    {
        DebugUtils.DebugLog("home game btn pops click clickable==" + clickable);
        if (!clickable) return;
        clickable = false;
        MusicController.PlaySoundByName("button");
        AddUserPlayGameType(GameFinalData.LogGameDokuType);
        // Doku loads its scene directly, without setting the shared launch fields or going through
        // OpenGameScence.
        LoadSceneUtils.GetInstance().LoadAync("ColorDoku");
    }

    public void On3MatchClicked()
    {
        DebugUtils.DebugLog("home game btn 3match click clickable==" + clickable);
        if (!clickable) return;
        clickable = false;       
        MusicController.PlaySoundByName("button");
        AddUserPlayGameType(GameFinalData.LogGame3MatchType);
        openScence = GameFinalData.Color3MatchSceneName;
        game = GameFinalData.LogGame3MatchType;
        switch (gamemodeInt)
        {
            case Gamemode.ENDLESS:
                gamemode = GameFinalData.LogEndLessMode;
                DualMatchClassicChange();
                break;
        }
        // The 3-match button counts against DualMatchPlayTime and uses the DualMatch helper.
        playTime = ApplicationModel.DualMatchPlayTime; 
        OpenGameScence();     
    }


    void Start()
    {
    }

    void Update()
    {
    }
}
