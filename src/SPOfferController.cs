/*
 * Drives a special-offer popup. On enable it starts a rotation tween on a shine object, subscribes
 * to purchase events and fills the gem, bonus, price and discount texts from
 * ApplicationModel.currSPOffer. FixedUpdate refreshes the countdown text. The buy button purchases
 * the offer named by getCurrentSpOfferName. On completion the handler marks the offer as bought,
 * removes ads if the offer includes that, credits the gems with a fly-star effect, logs the result
 * and closes the popup. The events are unsubscribed on disable.
 */
using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using EasyMobile;
using Mgl;
using TMPro;
using UnityEngine;

public class SPOfferController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timeCntDown;
    [SerializeField] private TextMeshProUGUI baseAmount;
    [SerializeField] private TextMeshProUGUI plusAmount;
    [SerializeField] private TextMeshProUGUI price;
    [SerializeField] private GameObject sineShine;
    [SerializeField] private TextMeshProUGUI plusPercent;
    [SerializeField] GameObject rewardStarPanel;

    public void OnCloseBtnClick()
    {
        StatisticsController.Instance.LogEvent("sp_offer_close_click");
        gameObject.SetActive(false);
    }

    public void OnPurchaseBtnClick()
    {
        LogController.SpOfferPurchaseClick(ApplicationModel.getCurrentSpOfferName());
        InAppPurchasing.Purchase(ApplicationModel.getCurrentSpOfferName());
    }

    private void updateTimeCntDown()
    {
        timeCntDown.text = ApplicationModel.GetSPOfferCntStr();
    }

    private void initSPOfferDesp()
    {
        // Appending String.Empty turns the numeric values into text.
        baseAmount.text = ApplicationModel.currSPOffer.gem + String.Empty;
        plusAmount.text = ApplicationModel.currSPOffer.bounsGem + String.Empty;
        // The price string, with a "$" in front, is passed through the I18n lookup.
        price.text = I18n.Instance.__("$" + ApplicationModel.currSPOffer.price);
        // "{0}% OFF" is the format, and the percent is filled in as its argument.
        plusPercent.text = I18n.Instance.__("{0}% OFF", ApplicationModel.currSPOffer.percent + String.Empty);
    }

    private void FlyStarEff(int starCnt)
    {
        MasterAudio.PlaySound("gemcollected");
        // Gems are added to StarNum right away, before the panel plays its fly animation.
        ApplicationModel.StarNum = ApplicationModel.StarNum + starCnt;
        GameOverFlyStarCon fCon = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
        fCon.addStarNumInt = starCnt;
        fCon.rewardStarType = GameOverFlyStarCon.RewardStarType.HOMESTORE;
        rewardStarPanel.SetActive(true);
    }

    public void PurchaeComplete(IAPProduct product)
    {
        ApplicationModel.MarkPurchaseSPOffer();
        if (ApplicationModel.currSPOffer.removeAd)
        {
            WWGMADManager.Instance.HideBanner();
            WWGMADManager.Instance.RemoveAds();
        }
        // GemDue gives the amount credited, and that same value drives both the effect and the
        // obtain log.
        int gem = ApplicationModel.currSPOffer.GemDue();
        FlyStarEff(gem);
        LogController.SpOfferPruchaseResult(ApplicationModel.currSPOffer.name,product.Price,"success");
        LogController.SpOfferObtainStarEvent(ApplicationModel.currSPOffer.name, gem);
        LogController.SpOfferPurchaseEventLog(ApplicationModel.currSPOffer.name,product.Price);
        gameObject.SetActive(false);
    }

    public void PurchaseFailed(IAPProduct product)
    {
        LogController.SpOfferPruchaseResult(ApplicationModel.currSPOffer.name,product.Price,"fail");
    }

    public void OnEnable()
    {
        sineShine.transform.DORotate(Vector3.back * 360, 1f, RotateMode.Fast);
        // The handlers are attached only while the popup is enabled and are removed in OnDisable.
        InAppPurchasing.PurchaseCompleted += PurchaeComplete;
        InAppPurchasing.PurchaseFailed += PurchaseFailed;
        initSPOfferDesp();
        
    }

    public void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaeComplete;
        InAppPurchasing.PurchaseFailed -= PurchaseFailed;
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The text refreshes at the fixed physics timestep rather than once per rendered frame.
        updateTimeCntDown();
    }

    void Update()
    {
    }
}
