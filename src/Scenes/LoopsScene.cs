// The Loops scene (the Rings game). Its gameplay is not in this commit: the board's tutorial arrows
// (LoopsArrowController), the best-score label (HighScoreController), the share text (LoopsShareShareController) and
// the mode picker (LoopsModelSelectController), hidden until its opener is tapped.
using System.Collections.Generic;
using UnityEngine;

public static class LoopsScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        GameObject canvas = SceneKit.Object("Canvas");
        var arrows = SceneKit.Add<LoopsArrowController>("Board", canvas);
        var arrowList = new List<GameObject>();
        for (int i = 0; i < 9; i++)
        {
            arrowList.Add(SceneKit.Object("Arrow" + i, arrows.gameObject));
        }
        SceneKit.Wire(arrows, "arrowList", arrowList);
        SceneKit.Text("HighScore", canvas).gameObject.AddComponent<HighScoreController>();
        var share = SceneKit.Add<LoopsShareShareController>("Share", canvas);
        SceneKit.Wire(share, "desp", SceneKit.Text("ShareDesp", share.gameObject).gameObject);

        var select = SceneKit.Add<LoopsModelSelectController>("LoopsModelSelect", canvas, false);
        GameObject items = SceneKit.Object("Items", select.gameObject);
        SceneKit.Wire(select, "items", items);
        SceneKit.Wire(select, "EndLessScoreText", SceneKit.Text("EndLessScore", items).gameObject);
        SceneKit.Wire(select, "ChallengeScoreText", SceneKit.Text("ChallengeScore", items).gameObject);
        SceneKit.Button("LoopsModelSelectController.EndLessModelButtonClick", items, select.EndLessModelButtonClick);
        SceneKit.Button("LoopsModelSelectController.ChangleModelButtonClick", items, select.ChangleModelButtonClick);
        SceneKit.Button("LoopsModelSelectController.CloseButtonClick", items, select.CloseButtonClick);
        SceneKit.Button("LoopsModelSelect.SetActive", canvas, () => select.gameObject.SetActive(true));
    }
}
