using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ModelsTest : GameTest
{
    // J21: first use reads the spawn rules and star tables from Resources and the saved tutorial flags.
    [Fact]
    public void FirstUseLoadsDataAndSavedFlags()
    {
        PlayerPrefs.SetInt(GameFinalData.LapsLearnStepKey, 2);
        PlayerPrefs.SetInt(LapsFinalData.learnbombPropKey, 1);
        PlayerPrefs.SetInt(RingsFinalData.learnRollBackPropKey, 1);
        PlayerPrefs.SetInt(CubeFinalData.LearnMagnetPropKey, 1);
        Restart();

        Assert.Equal(2, ApplicationLapsModel.LapsLearnStep);
        Assert.True(ApplicationLapsModel.BombPropLearn);
        Assert.True(ApplicationRingModel.LearnRollBackProp);
        Assert.False(ApplicationRingModel.LearnSameColorProp);
        Assert.True(ApplicationCubesModel.LearnMagnetProp);
        Assert.Equal(new List<int> { 1, 2, 3, 4 }, ApplicationLapsModel.LapsBornInfoListA[1].GetTypeList());
        Assert.Equal("MaxNum25, MaxType 4 Types 1,2,3,4", ApplicationLapsModel.LapsBornInfoListB[1].ToString());
        Assert.Equal(3, ApplicationRingModel.RingEndLessBornRingInfoList.Count);
        Assert.Equal(RingsFinalData.colors.Length, ApplicationRingModel.ringColorList.Count);
        Assert.Equal(30, ApplicationCubesModel.CubesSameList[1].step);
    }

    // Rule: score 0 gives no star; else the first row whose MaxScore covers the score; the last row takes the rest.
    [Theory]
    [InlineData(0, 0, 0, 0)]
    [InlineData(100, 1, 1, 1)]
    [InlineData(2000001, 6, 6, 6)]
    public void BaseStarsFollowTheScoreTable(int score, int laps, int rings, int cubes)
    {
        ApplicationModel.Score = score;
        Assert.Equal(laps, ApplicationLapsModel.GetBaseStar());
        Assert.Equal(rings, ApplicationRingModel.GetBaseStar());
        Assert.Equal(cubes, ApplicationCubesModel.GetBaseStar());
    }

    // J21: the loader reads each listed bundle's text asset (entries as a scene holds them) and parses it as Laps rows.
    [Fact]
    public void AssetBundleLoaderParsesLapsRows()
    {
        string bundle = Path.Combine(Application.dataPath, "AssetBundles", "laps");
        Directory.CreateDirectory(bundle);
        File.WriteAllText(Path.Combine(bundle, "lapsrows.json"), "[{\"MaxNum\":5,\"MaxType\":2,\"Types\":\"1,2\"}]");
        var entry = JsonUtility.FromJson<GameDateAssetBundle>(
            "{\"nameOfAssetBundle\":\"laps\",\"nameOfObjectToLoad\":\"lapsrows\",\"gameType\":1}");
        var loader = SceneKit.Add<TestAsssetsBundle>("TestAsssetsBundle", null, false);
        SceneKit.Wire(loader, "assetBundleList", new List<GameDateAssetBundle> { entry });
        loader.gameObject.SetActive(true);
        Engine.Run(0.1f);

        Assert.Contains("MaxNum5, MaxType 2 Types 1,2", Output.ToString());
    }
}
