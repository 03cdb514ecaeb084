/*
 * Bundles the Inspector-assigned objects of one home-screen game button (score panel, lock icon,
 * score label, overlay) with its game type and mode, exposed read-only so HomeModeBtnController
 * can toggle and fill them.
 */
using UnityEngine;
using static ApplicationModel;
using TMPro;
using System;
using UnityEngine.Events;
using UnityEngine.UI;


[Serializable]
public struct HomeModeBtn
{
    [SerializeField]
    private GameObject scoreUI;
    [SerializeField]
    private GameObject lockImage;
    /// <summary>
    /// The controller writes the score through this object's TextMeshProUGUI component.
    /// </summary>
    [SerializeField]
    private GameObject scoreText;
    [SerializeField]
    private GameObject layerImg;
    [SerializeField]
    private GameType gameType;
    [SerializeField]
    private Gamemode gamemode;
    public GameObject ScoreUI
    {
        get { return scoreUI; }
    }
    public GameObject LockImage
    {
        get { return lockImage; }
    }
    public GameObject LayerImg
    {
        get { return layerImg; }
    }
    public GameObject ScoreText
    {
        get { return scoreText; }
    }
    public GameType GameType
    {
        get { return gameType; }
    }
    public Gamemode Gamemode
    {
        get { return gamemode; }
    }
}
