/*
 * Wraps EasyMobile GameServices for sign-in, leaderboards and achievements as one instance kept
 * across scene loads. Calls made before initialization start sign-in instead: UI calls use
 * GameServiceInit at once, while reporting calls use GameServiceInitPassive, which allows fewer
 * than three attempts per local day, more than 600 seconds apart, with the count kept in
 * PlayerPrefs. Login results arrive through GameServices events and are passed to the static
 * delegates, after which the listeners are removed. Unlocked achievement names are kept per local
 * user id, saved as JSON to PlayerPrefs and loaded in Awake, so the unlock-success delegate fires
 * only the first time for a user.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using EasyMobile;
using System;
using Newtonsoft.Json;

public class GameServiceOption : MonoBehaviour {

    /// <summary>
    /// Maps GameServices.LocalUser.id to the achievement names recorded as unlocked; null until
    /// loaded from PlayerPrefs or until the first unlock is recorded.
    /// </summary>
    public Dictionary<string, List<string>> unlockAchievementInfo;
    public List<string> currentUnlockAchievementList;

    /// <summary>
    /// Raised at most once per login attempt by OnUserLoginSucceeded or OnUserLoginFaild; null
    /// means nobody listens.
    /// </summary>
    public static UserLoginSuccess OnUserLoginSuccess;
    public static UserLoginFail OnUserLoginFail;

    /// <summary>
    /// Raised from the UnlockAchievement callback with the user id read before the request was
    /// sent.
    /// </summary>
    public static UnlockAchievementSuccess OnUnlockAchievementSuccess;
    public static UnlockAchievementFaild OnUnlockAchievementFaild;


    /// <summary>
    /// Assigning the property to true also stores GameUtils.GetLocalSecondTime() in
    /// ApplicationModel.LastPreResumeTime; writing this field directly skips that.
    /// </summary>
    public bool gameserviceUIShow;
    public bool GameserviceUIShow {
        get { return gameserviceUIShow; }
        set {
            gameserviceUIShow = value;
            if (value) {
                ApplicationModel.LastPreResumeTime = GameUtils.GetLocalSecondTime();
            }
        }
    }

    public static GameServiceOption Instance;

    /// <summary>
    /// Throttle state for passive sign-in; as a struct it is changed in place through this field
    /// and loaded in Awake before any passive call.
    /// </summary>
    DailyGameServiceInitPassive dailyGameServiceInitPassive;


    /// <summary>
    /// Only UnLockAnAchievement reads this, so with false an unlock made while signed out starts no
    /// passive sign-in.
    /// </summary>
    public bool initGameService = false;

    public delegate void UserLoginSuccess();

    public delegate void UserLoginFail();

    /// <summary>
    /// Removes the listeners first, so an Init called again before a result still gets each result
    /// once.
    /// </summary>
    public void AddUserLoginListener() {
        RemoveUserLoginListener();
        GameServices.UserLoginSucceeded += OnUserLoginSucceeded;
        GameServices.UserLoginFailed += OnUserLoginFaild;
    }

    public void RemoveUserLoginListener() {
        GameServices.UserLoginSucceeded -= OnUserLoginSucceeded;
        GameServices.UserLoginFailed -= OnUserLoginFaild;
    }

    void OnUserLoginSucceeded() {
        DebugUtils.DebugLog("gameservice option user login login successfully");
        // Detaching here means one Init forwards at most one result; the next Init adds the
        // listeners again.
        RemoveUserLoginListener();
        if (OnUserLoginSuccess != null) {
            OnUserLoginSuccess();
        }
    }

    void OnUserLoginFaild() {
        DebugUtils.DebugLog("gameservice option user login login fail");
        RemoveUserLoginListener();
        if (OnUserLoginFail != null) {
            OnUserLoginFail();
        }
    }

    void Awake() {
        DebugUtils.DebugLog("gameservice option awake start");
        // The first instance becomes Instance; a later one, made when its scene loads again, is
        // destroyed with its object.
        if (Instance == null) {
            Instance = this;
        }
        else if (Instance != this) {
            Destroy(gameObject);
            return;
        }
        // Keeps the object alive across scene loads, so Instance and its loaded data last for the
        // whole run.
        DontDestroyOnLoad(this);
        // Both stores are loaded here so that GameServiceInitPassive and the achievement checks
        // see saved state from the start.
        InitResetDailyGameServiceInitPassive();
        GetLocalUnlockAchievementInfo();
        DebugUtils.DebugLog("gameservice option awake end");
    }

    #region Game Service

    public bool CheckGameServiceInitialized() {
        if (GameServices.IsInitialized()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when services are initialized, the current user id has an entry, and that entry
    /// lists the name; a null dictionary gives false.
    /// </summary>
    public bool UnlockAchievementInfoContainsAc(string achievementName) {

        if (unlockAchievementInfo == null) {
            return false;
        }
        if (GameServices.IsInitialized()) {
            string currentUserId = GameServices.LocalUser.id;
            if (!unlockAchievementInfo.ContainsKey(currentUserId)) {
                return false;
            }
            List<string> achievements = unlockAchievementInfo[currentUserId];
            if (achievements.Contains(achievementName)) {
                return true;
            }
        }
        else {
            return false;
        }
        return false;
    }


    public void GetLocalUnlockAchievementInfo() {
        DebugUtils.DebugLog("gameservice option GetLocalUnlockAchievementInfo");
        // With no saved key the dictionary keeps its current value, null on a first run.
        if (PlayerPrefs.HasKey("unlockAchievementInfo")) {
            string achievementInfoString = PlayerPrefs.GetString("unlockAchievementInfo");
            DebugUtils.DebugLog("gameservice option achievement ==" + achievementInfoString);
            unlockAchievementInfo = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(achievementInfoString);
        }
    }

    public void SaveUnlockAchievementInfoToLocal() {
        DebugUtils.DebugLog("gameservice option SaveUnlockAchievementInfoToLocal");
        PlayerPrefs.SetString("unlockAchievementInfo", JsonConvert.SerializeObject(unlockAchievementInfo));
    }
    //login
    public void GameServiceInit() {
        // Sign-in asked for by the user: no daily limit, and it does nothing when services are
        // already initialized.
        DebugUtils.DebugLog("gameservice option GameServiceInit.");
        if (!GameServices.IsInitialized()) {
            GameserviceUIShow = true;
            DebugUtils.DebugLog("gameservice option GameServiceInit init game service");
            AddUserLoginListener();
            GameServices.Init();
        }
    }

    public void GameServiceInitPassive() {
        DebugUtils.DebugLog("gameservice option GameServiceInit.");
        // Example: with time 2 and lastRequestTimeStamp 1000, a call at 1500 is refused (500 is
        // not above 600); a call at 1700 passes, time becomes 3, and later calls that day are
        // refused.
        if (!GameServices.IsInitialized() &&
            (GameUtils.GetLocalSecondTime() - dailyGameServiceInitPassive.lastRequestTimeStamp) > 600
            && dailyGameServiceInitPassive.time < 3) {
            GameserviceUIShow = true;
            // The attempt is counted and stamped before Init, so attempts whose login later fails
            // still count toward the daily limit.
            ResetDailyGameServiceInitPassive();
            DebugUtils.DebugLog("gameservice option GameServiceInit init game service");
            AddUserLoginListener();
            GameServices.Init();
        }
    }

    /// <summary>
    /// Each setter changes its own copy and returns it, so a chain such as new
    /// DailyGameServiceInitPassive().SetTime(0) builds a value that must be assigned back to take
    /// effect.
    /// </summary>
    public struct DailyGameServiceInitPassive {
        public int time;
        public long lastDailyCheckDate;
        public long lastRequestTimeStamp;
        public DailyGameServiceInitPassive(int time, long lastDailyCheckDate, long lastRequestTimeStamp) {
            this.time = time;
            this.lastDailyCheckDate = lastDailyCheckDate;
            this.lastRequestTimeStamp = lastRequestTimeStamp;
        }

        public DailyGameServiceInitPassive SetTime(int time) 
        {
            this.time = time;
            return this;
        }

        public DailyGameServiceInitPassive SetLastDailyCheckDate(long lastDailyCheckDate) {
            this.lastDailyCheckDate = lastDailyCheckDate;
            return this;
        }

        public DailyGameServiceInitPassive SetLastRequestTimeStamp(long lastRequestTimeStamp) {
            this.lastRequestTimeStamp = lastRequestTimeStamp;
            return this;
        }
    }

    public void ResetDailyGameServiceInitPassive() {
        // lastDailyCheckDate is moved to the start of today in local seconds so
        // InitResetDailyGameServiceInitPassive keeps the count until the day changes.
        dailyGameServiceInitPassive.time += 1;
        dailyGameServiceInitPassive.lastDailyCheckDate = GameUtils.GetLocalCurrentDateSeconds();
        dailyGameServiceInitPassive.lastRequestTimeStamp = GameUtils.GetLocalSecondTime();
        PlayerPrefs.SetString("dailyGameServiceInitPassive", JsonUtility.ToJson(dailyGameServiceInitPassive));
    }

    public void InitResetDailyGameServiceInitPassive() {
        if (PlayerPrefs.HasKey("dailyGameServiceInitPassive")) {
            string dailyGameServiceInitPassiveString = PlayerPrefs.GetString("dailyGameServiceInitPassive");
            dailyGameServiceInitPassive = JsonConvert.DeserializeObject<DailyGameServiceInitPassive>(dailyGameServiceInitPassiveString);
            // A stored check date before today's means a new local day: the count goes back to 0,
            // and lastRequestTimeStamp 0 lets the 600-second gap pass at once.
            if (dailyGameServiceInitPassive.lastDailyCheckDate < GameUtils.GetLocalCurrentDateSeconds()) {
                dailyGameServiceInitPassive = new DailyGameServiceInitPassive().SetTime(0).SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds()).SetLastRequestTimeStamp(0);
                PlayerPrefs.SetString("dailyGameServiceInitPassive", JsonUtility.ToJson(dailyGameServiceInitPassive));
            }
        }
        else {
            // First run: same fresh state as a new day, saved right away.
            dailyGameServiceInitPassive = new DailyGameServiceInitPassive().SetTime(0).SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds()).SetLastRequestTimeStamp(0);
            PlayerPrefs.SetString("dailyGameServiceInitPassive", JsonUtility.ToJson(dailyGameServiceInitPassive));
        }
    }
    //UI
    public void ShowLeaderboardUI() {
        // When signed out the leaderboard is not shown in this call; the user has to ask again
        // once sign-in succeeds.
        if (GameServices.IsInitialized()) {
            GameServices.ShowLeaderboardUI();
        }
        else {
            GameServiceInit();
        }
    }

    public void ShowLeaderboardUIByName(string leaderboardName) {
        if (GameServices.IsInitialized()) {
            GameServices.ShowLeaderboardUI(leaderboardName);
        }
        else {
            GameServiceInit();
        }
    }

    public void ShowLeaderboardUIWeekByName(string leaderboardName) {
        if (GameServices.IsInitialized()) {
            // TimeScope.Week limits the shown scores to the current week.
            GameServices.ShowLeaderboardUI(leaderboardName, TimeScope.Week);
        }
        else {
            GameServiceInit();
        }
    }

    public void ReportScores(string LeaderboardName, int score) {
        // When signed out the score is not reported or kept; only a throttled sign-in may start.
        if (GameServices.IsInitialized()) {
            GameServices.ReportScore(score, LeaderboardName);
        }
        else {
            GameServiceInitPassive();
        }
    }

    //Load Leader Board
    public void LoadLocalUserScore(string LeaderboardName) {
        if (GameServices.IsInitialized()) {
            GameServices.LoadLocalUserScore(LeaderboardName, OnLocalUserScoreLoaded);
        }
        else {
            // Unlike the other fallbacks this calls GameServices.Init directly, so no login
            // listener is added and the passive counter is unchanged.
            GameServices.Init();
        }
    }
    private void OnLocalUserScoreLoaded(string leaderboardName, IScore score) {
        if (score != null) {
            // score.value is the stored leaderboard value, logged only.
            DebugUtils.DebugLog("gameservice option Your score is: " + score.value);
        }
        else {
            DebugUtils.DebugLog("gameservice option You don't have any score reported to leaderboard " + leaderboardName);
        }
    }

    public void ShowAchievementsUI() {
        DebugUtils.DebugLog("gameservice option in ShowAchievementsUI");
        if (GameServices.IsInitialized()) {
            // Set before showing, which also stamps ApplicationModel.LastPreResumeTime.
            GameserviceUIShow = true;
            DebugUtils.DebugLog("gameservice option ShowAchievementsUI");
            GameServices.ShowAchievementsUI();
        }
        else {
            DebugUtils.DebugLog("gameservice ShowAchievementsUI init game service");
            GameServiceInit();
        }
    }

    public void RevealAnAchievement(string achievementName) {
        if (GameServices.IsInitialized()) {
            GameServices.RevealAchievement(achievementName);
        }
        else {
            // Direct Init as well: no listeners, no counter update.
            GameServices.Init();
        }
    }

    public void AddUnlockAchievementInfo(string achievementName) {
        // Three cases: no dictionary yet, user already present (name added only if missing), or
        // new user; the dictionary is saved to PlayerPrefs on every call, even when nothing
        // changed.
        string currentUserId = GameServices.LocalUser.id;
        if (unlockAchievementInfo == null) {
            List<string> list = new List<string>();
            list.Add(achievementName);
            unlockAchievementInfo = new Dictionary<string, List<string>> {
                { currentUserId,list }
            };
        }
        else {
            if (unlockAchievementInfo.ContainsKey(currentUserId)) {
                List<string> list = unlockAchievementInfo[currentUserId];
                if (!list.Contains(achievementName)) {
                    list.Add(achievementName);
                    unlockAchievementInfo[currentUserId] = list;
                }
            }
            else {
                List<string> list = new List<string>();
                list.Add(achievementName);
                unlockAchievementInfo.Add(currentUserId, list);
            }
        }
        SaveUnlockAchievementInfoToLocal();
    }

    public delegate void UnlockAchievementSuccess(string userid,string achievementName);

    public delegate void UnlockAchievementFaild(string userid ,string achievementName);
    //true success, false=failed
    //解锁
    public void UnLockAnAchievement(string achievementName) {
        DebugUtils.DebugLog("gameservice option UnLockAnAchievement name=" + achievementName);
        if (GameServices.IsInitialized()) {

            // Read before the request so the callback records and reports under the id that asked
            // for the unlock.
            string userId = GameServices.LocalUser.id;
            GameServices.UnlockAchievement(achievementName, (success) =>
            {
                if (success) {
                    Debug.Log("gameservice option UnLockAnAchievement success name=" + achievementName);
                    // This check must run before AddUnlockAchievementInfo; recording first would
                    // always find the name and never raise the success delegate.
                    if (unlockAchievementInfo == null || !unlockAchievementInfo.ContainsKey(userId)
                        || !unlockAchievementInfo[userId].Contains(achievementName)) {
                        if (OnUnlockAchievementSuccess != null) {
                            OnUnlockAchievementSuccess(userId, achievementName);
                        }
                    }
                    AddUnlockAchievementInfo(achievementName);
                }
                else {
                    Debug.Log("gameservice option UnLockAnAchievement failed name=" + achievementName);
                    // Raised on every failed attempt, with nothing recorded.
                    if (OnUnlockAchievementFaild != null) {
                        OnUnlockAchievementFaild(userId, achievementName);
                    }
                }
            });
        }
        else {
            // The unlock itself is not queued; it has to be requested again after sign-in
            // succeeds.
            if (initGameService)
                GameServiceInitPassive();
        }
    }

    public void ReportAchievementProgress(string achievementName, float progress) {
        if (GameServices.IsInitialized()) {
            // progress is passed through unchanged to GameServices.
            GameServices.ReportAchievementProgress(achievementName, progress);
        }
        else {
            GameServiceInitPassive();
        }
    }

    //debug
    public void GetAllAchievements() {
        if (GameServices.IsInitialized()) {
            // Lists the achievements configured in EM_Settings, not what the player has unlocked.
            EasyMobile.Achievement[] all = EM_Settings.GameServices.Achievements;
            foreach (var item in all) {
                DebugUtils.DebugLog("gameservice option Achievement name: " + item.Name);
            }
        }
        else {
            GameServiceInitPassive();
        }
    }

    #endregion
}
