using UnityEngine;

public class IphoneXBotomTopUI : MonoBehaviour
{
    [SerializeField]
    private float changeDis;
    // Use this for initialization
    void Start()
    {
        // Moved up by changeDis once at Start, only on iPhone X devices.
        if (ApplicationModel.deviceIsIphoneX) {
            Vector3 currPos = gameObject.transform.position;
            gameObject.transform.position = new Vector3(currPos.x, currPos.y + changeDis, currPos.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
