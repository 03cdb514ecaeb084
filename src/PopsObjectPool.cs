using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of bubbles. Copies of pooledObject are made under this transform, which is the grid anchor,
/// so the local positions PopsGameManager gives them are grid positions. An inactive copy is handed
/// out again; PopsController.Destroy deactivates a bubble to give it back.
/// </summary>
public class PopsObjectPool : MonoBehaviour {
    public static PopsObjectPool Instance;
    [SerializeField] private GameObject pooledObject;
    [HideInInspector] public List<GameObject> pooledObjects = new List<GameObject>();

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
