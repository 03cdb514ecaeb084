using EasyMobile;
using UnityEngine;
using Xunit;

public class StoreTest : GameTest
{
    private bool AdRemoved
    {
        get { return WWGMADManager.Instance.AdRemoved; }
    }

    // A game scene (Laps) with its store and offers; returns its PlayController.
    private PlayController GameScreen()
    {
        Load("Laps");
        return Find("LapsPlayManager").GetComponent<PlayController>();
    }

    // J13: unpaid, a star pack fails with the alert and nothing is granted.
    [Fact]
    public void UnpaidStarPackShowsTheFailureAlertAndGrantsNothing()
    {
        int stars = ApplicationModel.StarNum;
        Tap("Store.SetActive");
        Tap("StoreController.Buy120Star");
        Engine.Run(3f);

        Assert.Contains("[alert] Notice: Purchasing Unavailable", Output.ToString());
        Assert.Contains("[analytics] store_purchase_result origin= name=120star price= status=fail", Output.ToString());
        Assert.Equal(stars, ApplicationModel.StarNum);
        Assert.False(AdRemoved);
        Assert.True(Find("Store").activeSelf);
    }

    // J13: paid, each pack adds its stars (saved) and flies them in; 660 and 3120 remove ads, 120 and 1440 don't. In a
    // game scene, as on Home the No-Ads button removes ads after any purchase.
    [Theory]
    [InlineData("Buy120Star", 120, false)]
    [InlineData("Buy660Star", 660, true)]
    [InlineData("Buy1440Star", 1440, false)]
    [InlineData("Buy3120Star", 3120, true)]
    public void PaidStarPackAddsItsStarsAndRemovesAdsForSomePacks(string handler, int stars, bool removesAds)
    {
        GameScreen().storeStarInfo.SetActive(true);
        InAppPurchasing.PayNextPurchaseForTest();
        Tap("StoreController." + handler);
        Engine.Run(6f);

        Assert.Equal(stars, ApplicationModel.StarNum);
        Assert.Equal(stars, PlayerPrefs.GetInt("totalStarNum"));
        Assert.Equal(removesAds, AdRemoved);
        Assert.False(Find("Store").activeSelf);
        Assert.Contains("StarNum: " + stars, Shown());
    }

    // J14: paid remove-ads removes ads and closes the store; asked again, the "ads removed" pop-up shows. Restore
    // restores nothing: its pop-up shows and ads stay.
    [Fact]
    public void RemoveAdsThenRestore()
    {
        Tap("Store.SetActive");
        Tap("StoreController.RestoreBtnClick");
        Engine.Run(1f);
        Assert.Contains("[iap] restore: nothing restored", Output.ToString());
        Assert.Contains("[analytics] store_re_purchase_result origin= status=success", Output.ToString());
        Assert.True(Find("StoreRestorePop").activeSelf);
        Assert.False(AdRemoved);
        Tap("StoreRestorePopController.OnKnowBtnClick");
        Engine.Run(1f);
        Assert.False(Find("StoreRestorePop").activeSelf);

        InAppPurchasing.PayNextPurchaseForTest();
        Tap("StoreController.BuyRemoveAd");
        Engine.Run(3f);
        Assert.Contains("[iap] purchase removead completed", Output.ToString());
        Assert.True(AdRemoved);
        Assert.Equal(1, PlayerPrefs.GetInt("adremoved"));
        Assert.False(Find("Store").activeSelf);

        Tap("Store.SetActive");
        Tap("StoreController.BuyRemoveAd");
        Assert.True(Find("StoreRestorePop").activeSelf);
    }

    // J14: during the one-hour discount the store shows its countdown and buys "spremovead", which removes ads; when
    // the countdown ends, the full-price button and product come back.
    [Fact]
    public void DiscountShowsItsCountdownAndSwitchesTheProduct()
    {
        GameObject store = GameScreen().storeStarInfo;
        ApplicationModel.StartDaliySpRemoveAdCutDown();
        store.SetActive(true);
        Engine.Run(0.5f);
        Assert.Matches("RemoveAdCutDown: (01:00:00|00:59:5)", Shown());
        Assert.False(Find("RemoveAd").activeSelf);

        ApplicationModel.daliySPRemoveAd.lastRemoveAdTime -= 3600;
        Engine.Run(0.5f);
        Assert.True(Find("RemoveAd").activeSelf);
        Assert.False(ApplicationModel.daliySPRemoveAd.isCountDown);
        Tap("StoreController.BuyRemoveAd");
        Engine.Run(0.5f);
        Assert.Contains("[iap] purchase removead failed", Output.ToString());

        ApplicationModel.StartDaliySpRemoveAdCutDown();
        store.SetActive(false);
        store.SetActive(true);
        InAppPurchasing.PayNextPurchaseForTest();
        Tap("StoreController.BuyRemoveAd");
        Engine.Run(3f);
        Assert.Contains("[iap] purchase spremovead completed", Output.ToString());
        Assert.True(AdRemoved);
        Assert.False(store.activeSelf);
    }

    // J15: a completed store video adds 25 stars and closes the store; with no video loaded, the toast shows instead.
    [Fact]
    public void StoreVideoAddsTwentyFiveStarsOrShowsTheToast()
    {
        ADTrader.FailNextLoad = "No Fill";
        Tap("Store.SetActive");
        Tap("StoreController.VideoStarClick");
        Engine.Run(4f);
        Assert.Equal(25, ApplicationModel.StarNum);
        Assert.False(Find("Store").activeSelf);

        Tap("Store.SetActive");
        Tap("StoreController.VideoStarClick");
        Assert.Contains("AdUnloadText: Ad not loaded", Shown());
        Assert.Equal(25, ApplicationModel.StarNum);
    }

    // J15: closing the store offers its video pop-up, whose video adds 25 stars; with no video loaded, the pop-up
    // closes itself and the store at once.
    [Fact]
    public void ClosingTheStoreOffersTheVideoPopUp()
    {
        ADTrader.FailNextLoad = "No Fill";
        Tap("Store.SetActive");
        Tap("StoreController.OnCloseBtnClick");
        Engine.Run(1f);
        Tap("StoreVideoPopController.OnReciveStarBtnClick");
        Engine.Run(4f);
        Assert.Equal(25, ApplicationModel.StarNum);
        Assert.False(Find("Store").activeSelf);

        Tap("Store.SetActive");
        Tap("StoreController.OnCloseBtnClick");
        Assert.False(Find("StoreVideoPop").activeSelf);
        Engine.Run(3f);
        Assert.False(Find("Store").activeSelf);
        Assert.Equal(25, ApplicationModel.StarNum);
    }

    // J15: in a game, a completed free video adds 15 stars and the game goes on; with no video loaded, its own toast
    // (not the one the store hid when its video was ready).
    [Fact]
    public void FreeVideoInAGameAddsFifteenStarsOrShowsTheToast()
    {
        GameScreen().storeStarInfo.SetActive(true);
        Tap("StoreController.VideoStarClick");
        Engine.Run(4f);
        ADTrader.FailNextLoad = "No Fill";
        Tap("PlayFreeVideoStarCon.OnVideoStarBtnClick");
        Engine.Run(4f);
        Assert.Equal(40, ApplicationModel.StarNum);
        Assert.Contains("StarNum: 40", Shown());

        Tap("PlayFreeVideoStarCon.OnVideoStarBtnClick");
        Assert.Contains("AdUnloadText: Ad not loaded", Shown());
        Assert.Equal(40, ApplicationModel.StarNum);
    }

    // J16: the fifth interstitial of the day (yesterday's count left behind) brings the remove-ads offer, once a day;
    // closing it starts the one-hour discount and hands the game back. The offer then bought fails unpaid; paid, it
    // removes ads.
    [Fact]
    public void FifthInterstitialBringsTheOfferWhoseCloseStartsTheDiscount()
    {
        ApplicationModel.daliySPRemoveAd.SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds() - 24 * 60 * 60)
            .SetDailyAdShowTime(4);
        PlayController manager = GameScreen();
        for (int i = 1; i <= 6; i++)
        {
            Assert.True(manager.ShowInter(GameFinalData.showInterAdGameTime + 1));
            Engine.Run(1f);
            Assert.Equal(i >= 5, manager.isSpRemoveAdShow);
        }
        Assert.Equal(6, ApplicationModel.daliySPRemoveAd.dailyAdShowTime);
        Assert.Equal(1, Count("[analytics] spRemovead "));
        Tap("SPRemoveAd.OnCloseBtnClick");
        Engine.Run(2f);
        Assert.True(ApplicationModel.daliySPRemoveAd.isCountDown);
        Assert.Contains("\"isCountDown\":true", PlayerPrefs.GetString("daliySPRemoveAd"));
        Assert.False(Find("SpRemoveAdPop(Clone)").activeSelf);

        ApplicationModel.daliySPRemoveAd.dailySpPopTime = 0;
        manager.ShowSpRemoveAdPage();
        Tap("SPRemoveAd.OnPurchaseBtnClick");
        Engine.Run(0.5f);
        Assert.Contains("[alert] Notice: Purchasing Unavailable", Output.ToString());
        Assert.Contains("spRemovead_purchase_result", Output.ToString());
        InAppPurchasing.PayNextPurchaseForTest();
        Tap("SPRemoveAd.OnPurchaseBtnClick");
        Engine.Run(2f);
        Assert.Contains("[iap] purchase spremovead completed", Output.ToString());
        Assert.True(AdRemoved);
        Assert.DoesNotContain(Engine.SceneObjects, go => go.name == "SpRemoveAdPop(Clone)" && go.activeSelf);
    }

    // J16: the home No-Ads button buys "removead", or "spremovead" during the discount, whose countdown it shows (as
    // the open store does; both go back to "removead" when it ends, whichever ended it); unpaid, the alert; paid, ads removed and the "ads
    // removed" pop-up.
    [Fact]
    public void HomeNoAdsButtonBuysTheDiscountedProductDuringItsCountdown()
    {
        Tap("HomeNoAdController.HomeNoADBtnClick");
        Engine.Run(0.5f);
        Assert.Contains("[iap] purchase removead failed", Output.ToString());
        Assert.Equal(1, Count("[alert] Notice: Purchasing Unavailable"));

        ApplicationModel.StartDaliySpRemoveAdCutDown();
        Load("Home");
        Assert.Matches("CutDownText: (60:00|59:5)", Shown());
        Tap("HomeNoAdController.HomeNoADBtnClick");
        Engine.Run(0.5f);
        Assert.Contains("[iap] purchase spremovead failed", Output.ToString());
        Assert.Equal(2, Count("[alert] Notice: Purchasing Unavailable"));

        Tap("Store.SetActive");
        ApplicationModel.daliySPRemoveAd.lastRemoveAdTime -= 3600;
        Engine.Run(1f);
        Assert.False(Find("RemoveAdSp").activeSelf);
        ApplicationModel.StartDaliySpRemoveAdCutDown();
        Load("Home");
        ApplicationModel.daliySPRemoveAd.lastRemoveAdTime -= 3600;
        Tap("Store.SetActive");
        Engine.Run(1f);
        Assert.DoesNotContain("CutDownText", Shown());
        InAppPurchasing.PayNextPurchaseForTest();
        Tap("HomeNoAdController.HomeNoADBtnClick");
        Engine.Run(0.5f);
        Assert.Contains("[iap] purchase removead completed", Output.ToString());
        Assert.True(AdRemoved);
        Assert.Contains(Engine.SceneObjects, go => go.name == "StoreRestorePop" && go.activeInHierarchy);
    }

    // J17: offers rotate in six-hour slots counted from the first launch's time, saved then (660 and 3120 stars in
    // turn); the offer shows its amounts, discount and the time left in its slot. A stored offer is kept until it ends.
    [Fact]
    public void SpecialOfferRotatesInSixHourSlotsFromTheLoginTime()
    {
        Assert.Equal(ApplicationModel.loginTime, PlayerPrefs.GetInt("loginTime"));
        int loginTime = (int)GameUtils.GetUTCCurrentTimeStamp(false) - 7 * 3600;
        PlayerPrefs.SetInt("loginTime", loginTime);
        PlayerPrefs.SetString("currentSPOffer", "{\"ending\":0}");
        Restart();

        Assert.Equal("3120star", ApplicationModel.currSPOffer.name);
        Assert.Equal("3120star", ApplicationModel.getCurrentSpOfferName());
        Assert.Equal(loginTime + 2 * 6 * 3600, ApplicationModel.currSPOffer.ending);
        Tap("SPOffer.SetActive");
        Assert.Contains("BaseAmount: 2560", Shown());
        Assert.Contains("PlusPercent: 40% OFF", Shown());
        Assert.Matches("TimeCntDown: 0(5:00:00|4:59:5)", Shown());
    }

    // J17: unpaid, the offer only logs the failure; paid, it is marked purchased (saved), adds its 600 + 240 stars,
    // removes ads and hides the banner.
    [Fact]
    public void BuyingTheSpecialOfferAddsItsStarsAndRemovesAds()
    {
        WWGMADManager.Instance.ShowBanner();
        Tap("SPOffer.SetActive");
        Tap("SPOfferController.OnPurchaseBtnClick");
        Engine.Run(0.5f);
        Assert.Contains("[analytics] sp_offer_purchase_result name=660star price= status=fail", Output.ToString());
        Assert.Equal(0, ApplicationModel.StarNum);
        Assert.False(AdRemoved);

        InAppPurchasing.PayNextPurchaseForTest();
        Tap("SPOfferController.OnPurchaseBtnClick");
        Engine.Run(3f);
        Assert.Equal(840, ApplicationModel.StarNum);
        Assert.Contains("\"purchased\":true", PlayerPrefs.GetString("currentSPOffer"));
        Assert.True(AdRemoved);
        Assert.Contains("[ad] close banner", Output.ToString());
        Assert.False(Find("SPOffer").activeSelf);
    }
}
