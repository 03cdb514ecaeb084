using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of the ColorDoku level buttons (DokuBtnController). SelectLevelPanel takes up to 50 for each
/// page it fills and waits for FinishedInstantiateObject before it renders the first page. A button is
/// free while it is inactive; DokuBtnController.Destroy hands it back.
/// </summary>
public class DokuBtnPool : MonoBehaviour
{
    public static DokuBtnPool Instance;

    [SerializeField]
    private GameObject pooledObject;//关卡按钮预设
    [SerializeField]
    private int pooledAmount = 100;//当前页和预先填充的下一页
    private List<GameObject> pooledObjects = new List<GameObject>();
    [HideInInspector]
    public bool FinishedInstantiateObject = false;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(InstantiateObjects());
    }

    /// <summary>
    /// The buttons stay active under the pool for one frame, so that each one's Start records the
    /// pool as the parent DokuBtnController.Destroy returns it to; then they are put away.
    /// </summary>
    private IEnumerator InstantiateObjects()
    {
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject, transform);
            obj.SetActive(true);
            pooledObjects.Add(obj);
        }
        yield return null;
        foreach (GameObject obj in pooledObjects)
        {
            obj.SetActive(false);
        }
        FinishedInstantiateObject = true;
    }

    /// <summary>
    /// Returns an inactive button; when every button is on a page, one more copy is made.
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
        GameObject newObj = Instantiate(pooledObject, transform);
        newObj.SetActive(false);
        pooledObjects.Add(newObj);
        return newObj;
    }
}
