/*
 * Serialized references to the revive panel's objects, plus a public name-to-position dictionary
 * for callers to fill; the class holds no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResurrentModel : MonoBehaviour
{
    [SerializeField] public GameObject bg;
    [SerializeField] public GameObject highScore;
    [SerializeField] public GameObject Score;
    [SerializeField] public GameObject finger;
    [SerializeField] public GameObject layerImg;
    [SerializeField] public GameObject videoBtn;
    [SerializeField] public GameObject countDownBtn;
    [SerializeField] public GameObject GameOver;
    [SerializeField] public GameObject closeBtn;

    public Dictionary<string, Vector3> UIOriInfo = new Dictionary<string, Vector3>();

}
