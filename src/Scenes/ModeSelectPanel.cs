// A mode picker, hidden until its opener is tapped: the best scores of both modes and the endless, challenge and close
// buttons in "Items", which slides in and out. Home has one per game (ModeSelectController); Laps and Loops have their
// own (LapsModelSelectController, LoopsModelSelectController), whose fields and handlers have the same names.
using UnityEngine;
using UnityEngine.Events;

public static class ModeSelectPanel
{
    public static void Build(GameObject canvas, MonoBehaviour select, UnityAction endless, UnityAction challenge,
        UnityAction close)
    {
        string type = select.GetType().Name;
        GameObject items = SceneKit.Object("Items", select.gameObject);
        SceneKit.Wire(select, "items", items);
        SceneKit.Wire(select, "EndLessScoreText", SceneKit.Text("EndLessScore", items).gameObject);
        SceneKit.Wire(select, "ChallengeScoreText", SceneKit.Text("ChallengeScore", items).gameObject);
        SceneKit.Button(type + ".EndLessModelButtonClick", items, endless);
        SceneKit.Button(type + ".ChangleModelButtonClick", items, challenge);
        SceneKit.Button(type + ".CloseButtonClick", items, close);
        SceneKit.Opener(canvas, select.gameObject);
    }
}
