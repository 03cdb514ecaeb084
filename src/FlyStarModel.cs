/*
 * Holds references to the star-reward UI and remembers the reward stars' resting local positions
 * so they can be restored. SaveUIOriInfo records the positions keyed by object name. ReSetUIInfo,
 * which also runs on every disable, moves the top and bottom reward stars back, sets their scale
 * to one and hides them.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class FlyStarModel : MonoBehaviour
{
    [SerializeField] public GameObject topStarImg;
    [SerializeField] public GameObject playStarImg;
    [SerializeField] public GameObject topStarNum;
    public GameObject levelStarNum;
    public GameObject levelStarImg;
    [SerializeField] public GameObject playStarNum;
    [SerializeField] public GameObject topRewardStar;
    [SerializeField] public GameObject bottomRewardStar;
    [SerializeField] public GameObject gameOver;
    [SerializeField] public GameObject rewardStarPrefab;
    [SerializeField] public PlayController playController;

    /// <summary>
    /// Keyed by GameObject name, so two tracked objects with the same name share one entry.
    /// </summary>
    private Dictionary<string, Vector3> oriPosDictionary = new Dictionary<string, Vector3>();

    public void SaveUIOriInfo()
    {
        if (topRewardStar)
        {
            oriPosDictionary[topRewardStar.name] = topRewardStar.transform.localPosition;
        }
        if (bottomRewardStar)
        {
            oriPosDictionary[bottomRewardStar.name] = bottomRewardStar.transform.localPosition;
        }
        if (bottomRewardStar)
        {
            oriPosDictionary[bottomRewardStar.name] = bottomRewardStar.transform.localPosition;
        }
        if (topStarImg)
        {
            oriPosDictionary[topStarImg.name] = topStarImg.transform.localPosition;
        }
    }

    public void OnDisable()
    {
        ReSetUIInfo();
    }

    /// <summary>
    /// SaveUIOriInfo must run before this, including before the first disable, because the
    /// dictionary indexer throws when a name has no entry.
    /// </summary>
    public void ReSetUIInfo()
    {
        if (topRewardStar)
        {
            topRewardStar.transform.localPosition = oriPosDictionary[topRewardStar.name];
            topRewardStar.transform.localScale = Vector3.one;
            topRewardStar.SetActive(false);
        }
        if (bottomRewardStar)
        {
            bottomRewardStar.transform.localPosition = oriPosDictionary[bottomRewardStar.name];
            bottomRewardStar.transform.localScale = Vector3.one;
            bottomRewardStar.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

}
