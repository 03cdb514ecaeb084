/*
 * Shows lapstPlayLabel only while gameName equals ApplicationModel.LastPlayGame, checked each time
 * the object is enabled, and LastPlageGameChange can be called again with another name.
 */
using UnityEngine;

public class GameButtonController : MonoBehaviour {
    [SerializeField]
    GameObject lapstPlayLabel;
    [SerializeField]
    string gameName;
    // Use this for initialization
    void Start() {

    }
    public void OnEnable() {
        LastPlageGameChange(ApplicationModel.LastPlayGame);
    }

    public void LastPlageGameChange(string name) {
        if (gameName == name) {
            lapstPlayLabel.SetActive(true);
        }
        else {
            lapstPlayLabel.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
