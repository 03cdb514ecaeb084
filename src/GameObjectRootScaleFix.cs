using UnityEngine;

public class GameObjectRootScaleFix : MonoBehaviour {
    void Awake() {
        // Halves the root only on the HVSWGL2 screen model. Vector3(x, y) sets the z scale to 0.
        if (DeviceScreenModel.screenModel == DeviceScreenModel.ScreenModel.HVSWGL2) {
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f);
        }
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
