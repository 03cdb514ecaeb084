using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of the floating score texts of Pops. The caller activates a text and deactivates it when its
/// fade ends, which gives it back.
/// </summary>
public class PopsAddScoreTextPoop : MonoBehaviour {
    public static PopsAddScoreTextPoop Instance;
    [SerializeField] private GameObject pooledObject;
    private List<GameObject> pooledObjects = new List<GameObject>();

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    public GameObject GetPooledObject() {
        foreach (GameObject go in pooledObjects) {
            if (!go.activeSelf) {
                return go;
            }
        }
        GameObject obj = Instantiate(pooledObject, transform);
        obj.SetActive(false);
        pooledObjects.Add(obj);
        return obj;
    }
}
