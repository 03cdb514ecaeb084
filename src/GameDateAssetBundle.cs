/*
 * A serializable record naming an asset bundle, the object to load from it, and the game type it
 * belongs to. Read-only properties expose these inspector-set values, so code cannot change them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;


[System.Serializable]
public class GameDateAssetBundle {
    private static GameDateAssetBundle Instance;
    [SerializeField]
    private string nameOfAssetBundle;
    [SerializeField]
    private string nameOfObjectToLoad;
    [SerializeField]
    private ApplicationModel.GameType gameType;
    private List<GameDateAssetBundle> GameDateAssetBundleList;
    private int ABTest;

    public static void GetInstance() {
        if (Instance == null) {
            return;
        }
    }

    public string NameOfAssetBundle {
        get { return nameOfAssetBundle; }
    }

    public string NameOfObjectToLoad {
        get { return nameOfObjectToLoad; }
    }

    public ApplicationModel.GameType GameType {
        get { return gameType; }
    }
}
