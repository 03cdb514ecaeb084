using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of the stage stars (StageFlyController) that fly into the stage box. Copies of the prefab
/// are made as needed and kept inactive under the pool; a star is free while it is inactive, and
/// StageFlyController.Destory hands it back.
/// </summary>
public class StageFlyStarPool : MonoBehaviour
{
    public static StageFlyStarPool Instance;

    [SerializeField]
    private GameObject pooledObject;//星星预设
    private List<GameObject> pooledObjects = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns an inactive star; when every star is in flight, one more copy is made.
    /// </summary>
    public GameObject GetPooledObject()
    {
        foreach (GameObject obj in pooledObjects)
        {
            if (!obj.activeSelf)
            {
                return obj;
            }
        }
        return CreateObject();
    }

    private GameObject CreateObject()
    {
        GameObject obj = Instantiate(pooledObject, transform);
        obj.SetActive(false);
        pooledObjects.Add(obj);
        return obj;
    }
}
