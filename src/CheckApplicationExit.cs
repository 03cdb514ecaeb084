/*
 * Measures how long the app stays in the background and reports pause and resume to LogController.
 * OnApplicationPause(true) records the level-relative time of the pause. A later
 * OnApplicationFocus(true) subtracts that mark from the current time and reports the difference.
 * Both fields return to zero whenever the component is enabled or disabled.
 */
using DG;
using UnityEngine;
using DG.Tweening;

public class CheckApplicationExit : MonoBehaviour {
    protected float pauseDuration;
    protected float pauseScenceTime;

    public void OnEnable() {
        pauseDuration = 0;
        pauseScenceTime = 0;
    }


    public void OnDisable() {
        pauseDuration = 0;
        pauseScenceTime = 0;
    }

    private void PauseTime() {
        pauseScenceTime = Time.timeSinceLevelLoad;

        LogController.ApplicationPause();
        Debug.Log("CheckApplicationExit pauseTime LogModel.Instance.gametype===" + LogModel.Instance.gametype +
          "LogModel.Instance.gamemode===" + LogModel.Instance.gamemode);
        Debug.Log("CheckApplicationExit pauseTime pauseScenceTime===" + this.pauseScenceTime);
    }

    private void ResumeApp() {
        Debug.Log("CheckApplicationExit resumeApp  pauseScenceTime==" + pauseScenceTime);
        // timeSinceLevelLoad counts time since the scene loaded. For example, a pause at 40 s and
        // refocus at 55 s gives a duration of 15. If focus arrives with no recorded pause,
        // pauseScenceTime is still 0, so the duration is the whole time since the scene loaded.
        pauseDuration = Time.timeSinceLevelLoad - pauseScenceTime;
        LogController.ApplicationResume(pauseDuration);
        Debug.Log("CheckApplicationExit resumeList LogModel.Instance.gametype===" + LogModel.Instance.gametype +
                  "LogModel.Instance.gamemode===" + LogModel.Instance.gamemode);
        Debug.Log("CheckApplicationExit resumeApp pauseDuration===" + this.pauseDuration);
    }

    /// <summary>
    /// Unity passes true here when the app is pausing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        Debug.Log("CheckApplicationExit pauseStatus==" + pauseStatus);
        if (pauseStatus == true) {
            // The Home key check only adds a log line; PauseTime runs whether or not the key is
            // held.
            if (Input.GetKey (KeyCode.Home)) {
                Debug.Log("CheckApplicationExit OnApplicationPause  home keydown");
            }
            PauseTime();
        }
    }

    void OnApplicationFocus(bool hasFocus) {
        Debug.Log("CheckApplicationExit OnApplicationFocus hasFocus===" + hasFocus);
        if (hasFocus) {
            ResumeApp();
        }
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
