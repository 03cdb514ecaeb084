/*
 * Plays the star-reward animation: a main star and a few clones spin, then fly to a star icon, and
 * the star count text climbs in steps as each one lands, pulsing the icon. Callers set
 * rewardStarType and addStarNumInt before activating the object, because OnEnable reads both to
 * pick the target icon and text and starts the animation at once. When the whole sequence ends,
 * the clones are destroyed and the object deactivates itself, which GameOverController polls for;
 * the PLAYSTORE and STAGEGIFT types first hand control back to the play controller.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameOverFlyStarCon : MonoBehaviour
{
    /// <summary>
    /// Which screen granted the stars; it selects the target icon in OnEnable and the follow-up in
    /// the final callback. Values start at 1.
    /// </summary>
    public enum RewardStarType
    {
        SING = 1,				//签到
		GRADE,                  //评分
		GAME_OVER,

        HOME,                   //Home按钮左下部分 star

		PLAYSTORE,              //商店(在游玩过程中直接点击)(目前只有GameMode中的Color 3 Match在使用)
		OVERSTORE,

		HOMESTORE,              //商店(在Home页面点击)

		STAGEGIFT,

		LEVELSTORE              //商店(在游玩过程中直接点击)//level model: normal,challenge,speed
    }
    public enum StarImgPos
    {
        TOP = 1,
        CENTER,
        BUTTOM
    }

    [SerializeField]
	private FlyStarModel flyStarModel;

    public RewardStarType rewardStarType = RewardStarType.GAME_OVER;
    public StarImgPos starImagePos = StarImgPos.TOP;
    protected Dictionary<string, Vector3> oriPosDictionary = new Dictionary<string, Vector3>();

    private GameObject starImage;
    private GameObject starNum;
    private GameObject rewardStar;
    private List<GameObject> rewardStarList;
    public int addStarNumInt; //随机第一颗星带上的星星数量
    /// <summary>
    /// Running icon pulse, or null when none is running, so DoTweenStarImage knows whether to
    /// restart or build one.
    /// </summary>
    private Sequence starImageSequence;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        DebugUtils.DebugLog("rewardStarType==============================" + rewardStarType);
        // Store-in-play and stage gift fly to the in-play icon, level store to its own icon, and
        // every other type to the top-bar icon; all three branches start from topRewardStar.
        if (rewardStarType == RewardStarType.PLAYSTORE|| rewardStarType == RewardStarType.STAGEGIFT)
        {
            starImagePos = StarImgPos.TOP;
            starImage = flyStarModel.playStarImg;
            starNum = flyStarModel.playStarNum;
            rewardStar = flyStarModel.topRewardStar;
        } else if (rewardStarType == RewardStarType.LEVELSTORE) {
            starImagePos = StarImgPos.TOP;
            starImage = flyStarModel.levelStarImg;
            starNum = flyStarModel.levelStarNum;
            rewardStar = flyStarModel.topRewardStar;
        }
        else
        {
            starImagePos = StarImgPos.TOP;
            starImage = flyStarModel.topStarImg;
            starNum = flyStarModel.topStarNum;
            rewardStar = flyStarModel.topRewardStar;
        }

		flyStarModel.SaveUIOriInfo ();

		AddStarTween(addStarNumInt);
    }

    /// <summary>
    /// Builds one DOTween sequence: all stars spin in place for 0.5s, then the main star flies in
    /// 0.5s while clone i flies in 0.4 + (i+1)*interTime, so the clones land in turn after it.
    /// </summary>
    public void AddStarTween(int addStar)
    {
        rewardStar.SetActive(false);

        Vector3 pos = starImage.transform.position;
        Vector3 rewardStarPos = rewardStar.transform.localPosition;

        int rewardStarStarNum = 1;
        if (addStar <= 2)
        {
            rewardStarStarNum = addStar;
        }
        // Sizes of larger rewards: 6 to 10 stars give 4 flying stars, 11 to 29 give 5, and 30 or
        // more give 6; for example, addStar = 8 gives the main star plus 3 clones.
        if (addStar <= 5)
        {
            rewardStarStarNum = 3;
        }
        else if (addStar <= 10)
        {
            rewardStarStarNum = 4;
        }
        else if (addStar <= 20)
        {
            rewardStarStarNum = 5;
        }
        else if (addStar < 30)
        {
            rewardStarStarNum = 5;
        }
        else if (addStar >= 30)
        {
            rewardStarStarNum = 6;
        }

        float interTime = 0.2f;
        if (rewardStarStarNum == 15) {
            interTime = 0.2f;
        }
        if (rewardStarStarNum == 20) {
            interTime = 0.1f;
        }
        Sequence flySequence = DOTween.Sequence();
        flySequence.Append(rewardStar.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360));
        List<GameObject> rewardStarList = new List<GameObject>();
        for (int i = 0; i < rewardStarStarNum - 1; i++)
        {
            // Clone offsets alternate sides with i: x gets (10+i)*(-1)^i plus a random -120..119,
            // and y gets ±10 plus a random -30..59; for example, i = 1 shifts x by -11 before the
            // random part.
            var randX = UnityEngine.Random.Range(-120, 120);
            var randY = UnityEngine.Random.Range(-30, 60);
            GameObject go = Instantiate(flyStarModel.rewardStarPrefab, rewardStar.transform.parent);
            go.transform.localPosition = new Vector3(rewardStarPos.x + (10 + i) * Mathf.Pow(-1, i) + randX, rewardStarPos.y + (10) * Mathf.Pow(-1, i) + randY, rewardStarPos.z);
            rewardStarList.Add(go);
            flySequence.Join(go.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360));
        }
        rewardStar.SetActive(true);
        TextMeshProUGUI startNumText = starNum.GetComponent<TextMeshProUGUI>();
        
        // Share carried by each star, rounded up: addStar / (stars + 1); for example, 8 / 5 = 1.6
        // becomes 2.
        int singleAddStar = (int)Mathf.Ceil(addStar / (rewardStarStarNum + 1f));

        int listCount = rewardStarList.Count;
        flySequence.Append(rewardStar.transform.DORotate(new Vector3(0, 0, 180), 0.5f, RotateMode.FastBeyond360));
        flySequence.Join(rewardStar.transform.DOScale(1, 0.5f));
        flySequence.Join(rewardStar.transform.DOMove(pos, 0.5f).OnComplete(() => {
            if (rewardStarStarNum == 1)
            {
                startNumText.text = String.Empty + ApplicationModel.StarNum;
            }
            else { 
                // The main star lands first and shows the total minus every clone's share: with
                // StarNum 100, a share of 2 and 3 clones, 100 - 2*3 = 94.
                startNumText.text = (ApplicationModel.StarNum - singleAddStar * listCount) + String.Empty;
            } 
            rewardStar.transform.localScale = Vector3.zero;
            DoTweenStarImage();

        }));
        // Sound sequences run on their own timelines outside flySequence: the main star's sound
        // plays at 1s and clone i's at 1 + (i+1)*interTime, close to each landing.
        Sequence mainStarSound = DOTween.Sequence();
        mainStarSound.AppendInterval(1f).OnComplete(() => { MusicController.PlaySoundByName("flystar"); });
        for (int i = 0; i < listCount; i++)
        {
            // Copy of i, so each callback keeps its own index rather than the loop's final value.
            int index = i;
            float flyTime = 0.4f + (i + 1) * interTime;
            GameObject rewarStarPre = rewardStarList[i];
            flySequence.Join(rewarStarPre.transform.DORotate(new Vector3(0, 0, 180), flyTime, RotateMode.FastBeyond360));
            flySequence.Join(rewarStarPre.transform.DOScale(1, flyTime));
            flySequence.Join(rewarStarPre.transform.DOMove(pos, flyTime).OnComplete(() => {
                rewarStarPre.transform.localScale = Vector3.zero;
                if (index < listCount - 1)
                {
                    // Each landing clone adds one share: continuing the example, clones 0 and 1
                    // show 96 and 98, and the last clone always shows the full StarNum whatever
                    // the rounding.
                    startNumText.text = (ApplicationModel.StarNum - singleAddStar * (listCount - index - 1)) + String.Empty;
                }
                else
                {
                    startNumText.text = String.Empty + ApplicationModel.StarNum;
                }
                rewarStarPre.transform.localScale = Vector3.zero;
                DoTweenStarImage();
            }));
            Sequence cloneStarSound = DOTween.Sequence();
            cloneStarSound.AppendInterval(1 + (i + 1) * interTime).OnComplete(() => { MusicController.PlaySoundByName("flystar"); });
        }
        // Runs after the last star lands: it removes the clones and, in every branch, switches the
        // panel off; that deactivation is what GameOverController.WaitGradePop waits for.
        flySequence.OnComplete(() => {
            for (int i = 0; i < listCount; i++)
            {
                Destroy(rewardStarList[i]);
            }

			if (rewardStarType == RewardStarType.SING)
			{
				this.gameObject.SetActive(false);
			}
			else if (rewardStarType == RewardStarType.PLAYSTORE|| rewardStarType == RewardStarType.STAGEGIFT)
			{
                DebugUtils.DebugLog("=========BackGameOption======");
                flyStarModel.playController.BackGameOption();
				this.gameObject.SetActive(false);
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		});
    }

    /// <summary>
    /// Pulses the icon to 1.5x and back over 0.6s. A call during a pulse restarts it instead of
    /// adding a second tween, and the completion callback clears the field so the next call builds
    /// a new one.
    /// </summary>
    public void DoTweenStarImage()
    {
        if (starImageSequence != null)
        {
            starImageSequence.Restart(true);
        }
        else {
            starImageSequence = DOTween.Sequence();
            starImageSequence.Append(starImage.transform.DOScale(1.5f, 0.3f)).Append(starImage.transform.DOScale(1, 0.3f)).OnComplete(()=> {
                starImageSequence = null;
            });
        }
    }
}
