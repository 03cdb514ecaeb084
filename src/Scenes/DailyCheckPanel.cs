// The daily sign-in (DailyCheckController) with its seven day cells (SignItemDayCon), hidden until opened: from Home,
// and from the game-over panel (GameOverController's signPanel), which it hands back to when it closes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the daily sign-in as an inactive panel under the canvas and returns its controller for
/// the caller to place. The panel holds seven day cells, each with a current, a signed and a
/// not-signed state, plus the claim, double and close buttons. It shares the caller's reward-star
/// panel, so the stars it pays fly the same way as the rest of the scene's.
/// </summary>
public static class DailyCheckPanel
{
    // gameOverController is the game-over panel it returns to (null on Home).
    public static DailyCheckController Build(GameObject canvas, GameObject rewardStarPanel,
        GameOverController gameOverController)
    {
        // Passing false creates it inactive; on Home it only shows when its opener finds a day or
        // more since the last check-in.
        var daily = SceneKit.Add<DailyCheckController>("DailyCheck", canvas, false);
        GameObject element = SceneKit.Object("ElementItem", daily.gameObject);
        var days = new List<GameObject>();
        // The list order follows the loop, so item[0] is Day1 and item[6] is Day7.
        for (int day = 1; day <= 7; day++)
        {
            var cell = SceneKit.Add<SignItemDayCon>("Day" + day, element);
            GameObject curr = SceneKit.Object("CurrSign", cell.gameObject);
            // CurrSign and NotSign each get their own star text with the same name (Day3Star for
            // day 3); HaveSign gets none.
            SceneKit.Text("Day" + day + "Star", curr);
            GameObject not = SceneKit.Object("NotSign", cell.gameObject);
            SceneKit.Text("Day" + day + "Star", not);
            SceneKit.Wire(cell, "curr_sign_img", curr);
            SceneKit.Wire(cell, "have_sign_img", SceneKit.Object("HaveSign", cell.gameObject));
            SceneKit.Wire(cell, "not_sign_img", not);
            days.Add(cell.gameObject);
        }
        SceneKit.Wire(daily, "item", days);
        SceneKit.Wire(daily, "elementItem", element);
        SceneKit.Wire(daily, "getSingleBtn",
            SceneKit.Button("DailyCheckController.OnGetSingleBtnClick", element, daily.OnGetSingleBtnClick).gameObject);
        SceneKit.Wire(daily, "videoDoubleBtn",
            SceneKit.Button("DailyCheckController.OnVideoDoubleBtnClick", element, daily.OnVideoDoubleBtnClick).gameObject);
        // This is a second button that runs the same handler as videoDoubleBtn.
        SceneKit.Wire(daily, "videoDoubleBtnVI",
            SceneKit.Button("DailyCheckController.OnVideoDoubleBtnClick", element, daily.OnVideoDoubleBtnClick).gameObject);
        SceneKit.Button("DailyCheckController.OnCloseBtnClick", element, daily.OnCloseBtnClick);
        SceneKit.Wire(daily, "rewardStarPanel", rewardStarPanel);
        SceneKit.Wire(daily, "adwarning", StorePanel.AdWarning(daily.gameObject));
        SceneKit.Wire(daily, "gameOverController", gameOverController);
        return daily;
    }
}
