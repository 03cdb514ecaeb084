/*
 * Tests of the "[analytics]" lines written to Output: pause, resume and quit, the gametype and
 * gamemode tags set by the loaded scene, summing and reset of drop-out time, and the origin fields
 * of stars gained and spent. Most checks match whole lines including the trailing "\n", so extra
 * fields would fail them.
 */
using UnityEngine;
using Xunit;

public class AnalyticsTest : GameTest
{
    [Fact]
    public void PauseResumeAndQuitAreLogged()
    {
        // The script pauses for 5 and quits. The expected lines are the pause, the resume with
        // pause=0, a session end before a session start, and the kill-process line.
        Run("pause 5 quit");
        string output = Output.ToString();
        Assert.Contains("[analytics] app_pause gametype=all gamemode=home\n", output);
        Assert.Contains("[analytics] app_pause gametype=all gamemode=home pause=0\n", output);
        int end = output.IndexOf("[analytics] umeng_session_end\n");
        Assert.True(end >= 0 && end < output.IndexOf("[analytics] umeng_session_start\n"), output);
        Assert.Contains("[analytics] umeng_kill_process\n", output);
    }

    [Fact]
    public void EachLoadedSceneTagsTheEvents()
    {
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelEndlessName;
        Load("Laps");
        Run("pause 1");
        // An endless name with "Not" appended is a model other than endless, and it is expected to
        // be tagged gamemode=challenge.
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelEndlessName + "Not";
        Load("Loops");
        Run("pause 1");
        Load("Home");
        Run("pause 1");
        string output = Output.ToString();
        int laps = output.IndexOf("app_pause gametype=laps gamemode=endless\n");
        int rings = output.IndexOf("app_pause gametype=rings gamemode=challenge\n");
        int home = output.LastIndexOf("app_pause gametype=all gamemode=home\n");
        Assert.True(laps >= 0 && rings > laps && home > rings, output);
    }

    [Fact]
    public void DropOutTimeIsSummedThenReset()
    {
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelEndlessName;
        Load("Laps");
        // The 40 s added here and the 12.5 s drop-out are logged together as 52.5. The next 3 s is
        // logged alone, so the sum resets after each log. Assert.Single then shows that the
        // ColorPops call adds no second "time=3" line.
        ApplicationLapsModel.addPlayLapsTimeNotBackHome(40f);
        LogController.LogGameTypeDropOutTime(12.5f, "Laps");
        LogController.LogGameTypeDropOutTime(3f, "Laps");
        LogController.LogGameTypeDropOutTime(3f, "ColorPops");
        string output = Output.ToString();
        Assert.Contains("[analytics] dropOutTime gametype=laps gamemode=endless time=52.5\n"
            + "[analytics] laps_endless_dropOutTime value=52.5\n"
            + "[analytics] dropOutTime gametype=laps gamemode=endless time=3\n"
            + "[analytics] laps_endless_dropOutTime value=3\n", output);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "time=3\n"));
    }

    [Fact]
    public void StarsGainedAndSpentCarryTheirOrigin()
    {
        ApplicationCubesModel.CurrentModel = CubeFinalData.ModelRotateName;
        LogController.StoreObtainStar("660star", 660);
        // A sign reward with true is expected to carry origin sign_video_double.
        LogController.SignObtainPluseStarLog(30, true);
        LogController.PropConsumeStarEvent("bomb", 15, "Cubes");
        string output = Output.ToString();
        Assert.Contains("[analytics] obtain_star product_type=store origin=660star star_num=660\n", output);
        Assert.Contains("[analytics] obtain_star product_type=sign origin=sign_video_double star_num=30\n", output);
        Assert.Contains("[analytics] cost_star product_type=prop origin=cubes_challenge_bomb star_num=15\n", output);
    }
}
