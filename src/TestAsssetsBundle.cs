/*
 * At startup, one coroutine per configured entry loads a text asset from a bundle under
 * Application.dataPath/AssetBundles. Each text is parsed as a list of LapsBornInfo, whatever the
 * game type.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public class TestAsssetsBundle : MonoBehaviour {
    [SerializeField] private List<GameDateAssetBundle> assetBundleList;

    private void Start() {
        foreach (var item in assetBundleList) {
            StartCoroutine(LoadAsset(item.NameOfAssetBundle, item.NameOfObjectToLoad, item.GameType));
        }
    }

    private IEnumerator LoadAsset(string assetBundleName, string objectNameToLoad,
        ApplicationModel.GameType gameType) {
        // For example, a bundle named laps resolves to the dataPath folder, then AssetBundles,
        // then laps.
        var filePath = Path.Combine(Application.dataPath, "AssetBundles");
        filePath = Path.Combine(filePath, assetBundleName);
        var assetBundleCreateRequest = AssetBundle.LoadFromFileAsync(filePath);
        yield return assetBundleCreateRequest;

        var asseBundle = assetBundleCreateRequest.assetBundle;
        var asset = asseBundle.LoadAssetAsync<TextAsset>(objectNameToLoad);
        yield return asset;
        var textasset = asset.asset as TextAsset;
        // The text asset stays loaded; the bundle is freed so that it can be loaded again.
        asseBundle.Unload(false);
        // Every case is empty, so the game type does not change how the text is parsed.
        switch (gameType) {
            case ApplicationModel.GameType.CUBES:
                break;
            case ApplicationModel.GameType.LAPS:
                break;
            case ApplicationModel.GameType.RINGS:
                break;
            case ApplicationModel.GameType.DOKU:
                break;
        }

        var LapsBornInfoList = JsonConvert.DeserializeObject<List<LapsBornInfo>>(textasset.text);
        // Logs the first parsed entry; an empty JSON array makes this index throw.
        Debug.Log(LapsBornInfoList[0].ToString());
    }

    // Update is called once per frame
    private void Update() {
    }
}
