/*
 * Drives a mode-select panel for one of the laps, cubes or rings games, chosen by the serialized
 * gametype. Each enable resets the click guard, slides the items in from the left and shows the
 * stored best scores for the endless and challenge modes. A mode button records the time spent,
 * raises that game's play count by one and sets its current model. It then either shows an
 * interstitial ad and loads the game scene once the ad closes, or slides the items out and loads
 * the scene directly. boolClick stops a second press from starting another transition.
 */
using DG.Tweening;
using Mgl;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;


public class ModeSelectController : MonoBehaviour {

    [SerializeField]
    private GameObject EndLessScoreText;
    [SerializeField]
    private GameObject ChallengeScoreText;
    [SerializeField]
    private GameObject items;
    [SerializeField]
    private SelectGameType gametype;

    protected string sinceName;

    private string game;
    private string gamemode;
    private string position;
    /// <summary>
    /// Scene to load; stays null when gametype matches none of the three values.
    /// </summary>
    private string openScence;
    /// <summary>
    /// Play count copied by the mode-change methods and passed to the ad check.
    /// </summary>
    private int playTime;
    /// <summary>
    /// Set once a transition starts and cleared in OnEnable; both mode buttons return early while
    /// it is set.
    /// </summary>
    private Boolean boolClick;
	// Use this for initialization
    

	void Start () {
        
    }

    public  void OnDisable(){
    }
	
	public  void OnEnable () {
        boolClick = false;
        sinceName = SceneManager.GetActiveScene().name;
        gamemode = "all";
        position = "mode_select";


		if(gametype == SelectGameType.CUBES){
            game = GameFinalData.LogGameCubesType;
            openScence = GameFinalData.CubesSceneName;

        }else if(gametype == SelectGameType.LAPS){
            game = GameFinalData.LogGameLapsType;
            openScence = GameFinalData.LapsSceneName;

        }else if(gametype == SelectGameType.RINGS){
            game = GameFinalData.LogGameRingType;
            openScence = GameFinalData.RingsSceneName;
        }

        ItemsDoMoveIn();
        ChangeEndLessScoreText();

        
        
    }

    /// <summary>
    /// Removing both handlers here keeps a later interstitial from running this panel's scene load
    /// again.
    /// </summary>
    public void InterAdClose(object sender, System.EventArgs args){
        StatisticsController.Instance.LogInterAdClose(game,gamemode,position);

        WWGMADManager.Instance.OnInterClose -= InterAdClose;
        WWGMADManager.Instance.OnInterClick -= InterAdClick;
        ItemMoveOutTween().OnComplete(()=>{
            SceneManager.LoadScene(openScence);
        });
    }

    public void InterAdClick(object sender, System.EventArgs args){
        StatisticsController.Instance.LogInterAdClick(game,gamemode,position);
        // Only the click handler is removed here; the close handler stays until the ad closes and
        // loads the scene.
        WWGMADManager.Instance.OnInterClick -= InterAdClick;
    }

    

    public Tween ItemMoveOutTween(){
        boolClick = true;
        Vector3 pos = items.transform.localPosition;
        // The target x lies past the right edge: with screenW 1080 and an items width of 600 it is
        // 1080 + 300 = 1380, reached in 0.4 s.
        Vector3 to = new Vector3(ApplicationModel.screenW + items.GetComponent<RectTransform>().rect.width/2, pos.y , pos.z);
        return items.transform.DOLocalMove(to,0.4f);
    }

    public void OpenGameScence(){
        boolClick = true;
        // Handlers are attached before ShowInter so that the close event starts the scene load.
        // When no ad is due, the slide-out tween loads the scene itself.
        if(ApplicationModel.ShowInterAndLog(playTime,GameFinalData.showInterAdGameTime,game,gamemode,position,"main_inter")){
            WWGMADManager.Instance.OnInterClose += InterAdClose;
            WWGMADManager.Instance.OnInterClick += InterAdClick;
            WWGMADManager.Instance.ShowInter("main_inter");
        }else{
            ItemMoveOutTween().OnComplete(()=>{
                SceneManager.LoadScene(openScence);
            });
        }
    }

    public void ItemsDoMoveIn(){
        Vector3 pos = items.transform.localPosition;
        // Snaps the items one screen width to the left, then tweens them to x 0 in 0.3 s, keeping
        // y and z.
        items.transform.localPosition = new Vector3(-ApplicationModel.screenW,pos.y , pos.z);
        items.transform.DOLocalMove(new Vector3(0, pos.y , pos.z) , 0.3f);
    }

    public void ChangeEndLessScoreText(){
        // Ints are appended to empty strings to get text; an unmatched gametype leaves both labels
        // empty.
        String endless = String.Empty;
        String challenge =string.Empty;
        if(gametype == SelectGameType.LAPS){
            endless = endless + GameUtils.GetPreInt(LapsFinalData.EndLessHighScoreKey);
            challenge = challenge + GameUtils.GetPreInt(LapsFinalData.NumBerOfTrunsHighScoreKey);
        }else if(gametype == SelectGameType.CUBES){
            endless = endless + GameUtils.GetPreInt(CubeFinalData.EndLessHighScoreKey);
            challenge = challenge + GameUtils.GetPreInt(CubeFinalData.RotateHighScoreKey);
        }else if(gametype == SelectGameType.RINGS){
            endless = endless + GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey);
            challenge = challenge + GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey);
        }

        EndLessScoreText.GetComponent<TextMeshProUGUI>().text = endless;
        ChallengeScoreText.GetComponent<TextMeshProUGUI>().text= challenge;
    }

    public void LapsEndLessChange(){
        // Time since this scene loaded, truncated to whole seconds, goes to the game's play time
        // before its counter is raised.
        int time = (int)Time.timeSinceLevelLoad;
        ApplicationLapsModel.addPlayLapsTimeNotBackHome(time);
        ApplicationModel.LapsPlayTime++;
        // playTime, the new count, feeds the ad check; the challenge paths set it the same way.
        playTime = ApplicationModel.LapsPlayTime;
        ApplicationModel.LastPlayGame = GameFinalData.LapsName;

        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelEndlessName;
    }

    public void CubesEndLessChange(){
        int time = (int)Time.timeSinceLevelLoad;
        ApplicationCubesModel.addPlayCubesTimeNotBackHome(time);
        ApplicationModel.CubesPlayTime++;
        playTime = ApplicationModel.CubesPlayTime;
        ApplicationModel.LastPlayGame = GameFinalData.CubesName;
        ApplicationCubesModel.CurrentModel = CubeFinalData.ModelEndlessName;
    }

    public void RingsEndLessChange(){
        int time = (int)Time.timeSinceLevelLoad;
        ApplicationRingModel.addPlayRingsTimeNotBackHome(time);
        ApplicationModel.RingsPlayTime++;
        playTime = ApplicationModel.RingsPlayTime;
        ApplicationModel.LastPlayGame = GameFinalData.RingsName;
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelEndlessName;
    }

    public void EndLessModelButtonClick() {
        if(boolClick) return;
        // gamemode is set before the model change and OpenGameScence so the ad logs carry the
        // endless label.
        gamemode = GameFinalData.LogEndLessMode;
        MusicController.PlaySoundByName("button");
        if(gametype == SelectGameType.LAPS){
            LapsEndLessChange();
        }else if(gametype == SelectGameType.CUBES){
            CubesEndLessChange();
        }else if(gametype == SelectGameType.RINGS){
            RingsEndLessChange();
        }
        OpenGameScence();
    }


    public void LapsChallengeChange(){
        int time = (int)Time.timeSinceLevelLoad;
        ApplicationLapsModel.addPlayLapsTimeNotBackHome(time);
        ApplicationModel.LapsPlayTime++;
        playTime = ApplicationModel.LapsPlayTime;
        ApplicationModel.LastPlayGame = GameFinalData.LapsName;
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelNumberOfTrunsName;
    }

    public void CubesChallengeChange(){
        int time = (int)Time.timeSinceLevelLoad;
        ApplicationCubesModel.addPlayCubesTimeNotBackHome(time);
        ApplicationModel.CubesPlayTime++;
        playTime = ApplicationModel.CubesPlayTime;
        ApplicationModel.LastPlayGame = GameFinalData.CubesName;
        ApplicationCubesModel.CurrentModel = CubeFinalData.ModelRotateName;
    }

    public void RingsChallengeChange(){
        int time = (int)Time.timeSinceLevelLoad;
        ApplicationRingModel.addPlayRingsTimeNotBackHome(time);
        ApplicationModel.RingsPlayTime ++;
        playTime = ApplicationModel.RingsPlayTime;
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelTimeName;
        ApplicationModel.LastPlayGame = GameFinalData.RingsName;
    }

    /// <summary>
    /// Works like the endless handler but selects each game's challenge model and logs the
    /// challenge label.
    /// </summary>
    public void ChangleModelButtonClick() {
        if(boolClick) return;
        MusicController.PlaySoundByName("button");
        gamemode = GameFinalData.LogChallengeMode;
        if(gametype == SelectGameType.CUBES){
            CubesChallengeChange();
        }else if(gametype == SelectGameType.LAPS){
            LapsChallengeChange();
        }else if(gametype == SelectGameType.RINGS){
            RingsChallengeChange();
        }
        OpenGameScence();
    }

    public void CloseButtonClick() {
		// Does not check boolClick, but the slide-out sets it, so the mode buttons stay blocked
		// until the panel is enabled again.
		ItemMoveOutTween().OnComplete(()=>{
            gameObject.SetActive(false);
        });
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Values start at 1, so a default zero value matches no game.
    /// </summary>
    public enum SelectGameType{
        LAPS = 1,
        CUBES = 2,
        RINGS = 3,

    }
}
