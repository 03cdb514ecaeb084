// The level bar, shared by Home and the game-over panel: "Level N" and its bar (GradeLogoController), filled by a
// GradeController. On Home it only shows the level; at game over (GameOverPanels) a full bar also pays the level's stars.
using UnityEngine;

public static class GradePanel
{
    public static GradeController Build(GameObject parent, GradeController.GradePosition position)
    {
        var logo = SceneKit.Add<GradeLogoController>("GradeLogo", parent);
        SceneKit.Wire(logo, "gradeText", SceneKit.Text("GradeText", logo.gameObject).gameObject);
        SceneKit.Wire(logo, "gradeBar", SceneKit.Object("GradeBar", logo.gameObject));
        SceneKit.Wire(logo, "gradeBarCompare", SceneKit.Object("GradeBarCompare", logo.gameObject));
        var grade = SceneKit.Add<GradeController>("GradeController", parent);
        SceneKit.Wire(grade, "gradePositionEnum", position);
        SceneKit.Wire(grade, "gradeLogo", logo.gameObject);
        return grade;
    }
}
