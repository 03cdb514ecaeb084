/*
 * Prepares each scene as it loads. It sets the camera's orthographic size from the aspect ratio,
 * destroys objects carried over from the previous scene, and registers this scene's carry-over
 * objects. It then enables the listed objects one per frame. When the controller is destroyed at
 * unload, the registered objects are kept with DontDestroyOnLoad, scaled to zero and deactivated,
 * so the next scene's controller destroys them in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine;
using DG;
using DG.Tweening;

public class DontDestroyObj {
    public static List<GameObject> DontDestroyList;
}

public class SceneLoadController : MonoBehaviour {
    [SerializeField] protected List<GameObject> ActiveObejectList;
    [SerializeField] protected List<GameObject> DontDestoryList;

    private void Awake() {
        var screenPercent = Camera.main.orthographicSize;
        var screenDefaultPercent = 2.8125f;
        // Keeps the view width fixed: the half-height is 2.8125 divided by the aspect, so an
        // aspect of 0.5625 gives 5.
        Camera.main.orthographicSize = screenDefaultPercent / Camera.main.aspect;
        RemoveDontDestroy();

        AddDontDestory();

        StartCoroutine(ObjectActive());
    }

    /// <summary>
    /// Waits one frame first, then activates one object per frame.
    /// </summary>
    private IEnumerator ObjectActive() {
        yield return null;
        foreach (var go in ActiveObejectList) {
            go.SetActive(true);
            yield return null;
        }
    }

    public void RemoveDontDestroy() {
        if (DontDestroyObj.DontDestroyList == null || DontDestroyObj.DontDestroyList.Count == 0) {
            return;
        }

        // Loops over a copy because entries are removed from the shared list inside the loop.
        var destroyObjs = DontDestroyObj.DontDestroyList.ToList();
        foreach (var go in destroyObjs) {
            DontDestroyObj.DontDestroyList.Remove(go);
            Destroy(go);
        }
    }


    public void AddDontDestory() {
        // The Loading scene registers nothing for carry-over.
        if (SceneManager.GetActiveScene().name == "Loading" || DontDestoryList == null) {
            return;
        }

        if (DontDestroyObj.DontDestroyList == null) {
            DontDestroyObj.DontDestroyList = new List<GameObject>();
        }

        foreach (var go in DontDestoryList) {
            DontDestroyObj.DontDestroyList.Add(go);
        }
    }

    public void OnDestroy() {
        if (DontDestoryList == null) {
            return;
        }

        foreach (var go in DontDestoryList) {
            if (go) {
                DontDestroyOnLoad(go);
                go.transform.localScale = Vector3.zero;
                go.SetActive(false);
            }
        }
    }
}
