/*
 * Handles the home screen's remove-ads button. A click either shows a popup when ads are already
 * removed or starts an in-app purchase for the current product id. OnEnable subscribes the
 * purchase callbacks and starts a coroutine that picks the product id ("removead", or "spremovead"
 * while a daily countdown runs) and keeps the countdown text updated; OnDisable unsubscribes. On
 * success, PurchaseCompleted reads nested JSON from the store receipt, collects the transaction,
 * product and purchase fields and splits the token and signature into 50-character pieces for
 * logging, then hides the banner, removes ads and shows the popup. purchaseFailed logs the failure
 * and alerts the user, and treats a duplicate transaction like a success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EasyMobile;
using Mgl;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Object = System.Object;

public class HomeNoAdController : MonoBehaviour
{
    [SerializeField] private GameObject adPop;
    [SerializeField] private GameObject cutDownImg;
    [SerializeField] private GameObject cutDownText;
    
    
    /// <summary>
    /// Product id used by Purchase and by the name check in purchaseFailed; UpdateCntDown switches
    /// it between the normal and special-offer ids, so a click buys whichever id is set at that
    /// moment.
    /// </summary>
    private String removeAdPTName = "removead";

    /// <summary>
    /// Initializes the mobile runtime once if it is not already initialized, before OnEnable
    /// subscribes to the purchasing events.
    /// </summary>
    public void Awake()
    {
        if (!EasyMobile.RuntimeManager.IsInitialized())
        {
            EasyMobile.RuntimeManager.Init();
        }
    }

    public void OnEnable()
    {
        // These subscriptions are paired with removals in OnDisable, so each enable adds exactly
        // one handler of each kind.
        EasyMobile.InAppPurchasing.PurchaseCompletedWithProduct += PurchaseCompleted;
        EasyMobile.InAppPurchasing.PurchaseFailedWithReason += purchaseFailed;
        // The countdown coroutine is started again on every enable.
        StartCoroutine(UpdateCntDown());
    }

    public void HomeNoADBtnClick()
    {
        // Ads are already removed, so the click only shows the popup, with no sound, purchase or
        // click log.
        if (WWGMADManager.Instance.AdRemoved)
        {
            adPop.SetActive(true);
            return;
        }

        // When ApplicationModel reports an earlier remove-ads purchase, the removal is applied
        // locally without starting a new store purchase.
        if (ApplicationModel.CheckPurchasedRemovedAd())
        {
            WWGMADManager.Instance.HideBanner();
            WWGMADManager.Instance.RemoveAds();
            adPop.SetActive(true);
            return;
        }
        MusicController.PlaySoundByName("button");
        ApplicationModel.InAppPurchaseClick = true;
        InAppPurchasing.Purchase(removeAdPTName);
        StatisticsController.Instance.LogEvent("home_no_ads_click");
    }

    public void PurchaseCompleted(IAPProduct product,Product productinfo)
    {
         string receipt = productinfo.receipt;
        string transactioninfo = productinfo.transactionID;
        ProductDefinition pdf = productinfo.definition;


        Dictionary<string, string> dcParam = new Dictionary<string, string>();
        Dictionary<string, Object> storePurchaseSuccess = new Dictionary<string, Object>();
        Dictionary<string, Object> storePurchaseSuccessSignature = new Dictionary<string, Object>();
        // The transaction id goes into dcParam with a fixed prefix and into storePurchaseSuccess
        // as is; if it is null or empty, neither map gets it.
        if (transactioninfo != null && transactioninfo.Length > 0)
        {
            dcParam["transactionID"] = "ALVIVIK_" + transactioninfo;
            storePurchaseSuccess["transactionID"] = transactioninfo;
        }

        // The receipt has three JSON layers: an outer object whose "Payload" string holds "json"
        // and "signature" strings, and "json" holds the purchase fields. Each layer is
        // deserialized as a string-to-string map.
        Dictionary<string, string> receipDict =
            JsonConvert.DeserializeObject<Dictionary<string, string>>(receipt);
        if (receipDict.ContainsKey("Payload"))
        {
            string playLoad = receipDict["Payload"];
            Dictionary<string, string> payLoadDict =
                JsonConvert.DeserializeObject<Dictionary<string, string>>(playLoad);
            if (payLoadDict.ContainsKey("json"))
            {
                string json = payLoadDict["json"];
                Dictionary<string, string> jsonDict =
                    JsonConvert.DeserializeObject<Dictionary<string, string>>(json);

                // productId is copied into all three maps, so both store logs and the result log
                // carry it.
                if (jsonDict.ContainsKey("productId"))
                {
                    string productId = jsonDict["productId"];
                    if (productId != null && productId.Length > 0)
                    {
                        storePurchaseSuccess["productId"] = productId;
                        dcParam["productId"] = productId;
                        storePurchaseSuccessSignature["productId"] = productId;
                    }
                }

                if (jsonDict.ContainsKey("purchaseTime"))
                {
                    string purchaseTime = jsonDict["purchaseTime"];
                    if (purchaseTime != null && purchaseTime.Length > 0)
                    {
                        storePurchaseSuccess["purchaseTime"] = purchaseTime;
                        // Only dcParam gets the prefixed purchaseTime; the other two maps store it
                        // unchanged.
                        dcParam["purchaseTime"] = "ALVIVIK_" + purchaseTime;
                        storePurchaseSuccessSignature["purchaseTime"] = purchaseTime;
                    }
                }


                if (jsonDict.ContainsKey("purchaseState"))
                {
                    string purchaseState = jsonDict["purchaseState"];
                    if (purchaseState != null && purchaseState.Length > 0)
                    {
                        storePurchaseSuccess["purchaseState"] = purchaseState;
                        dcParam["purchaseState"] = purchaseState;
                        storePurchaseSuccessSignature["purchaseState"] = purchaseState;
                    }
                }

                // A token longer than 50 characters is split into keys purchaseToken_0..n-1. For
                // example, 130 characters gives n = ceil(130/50) = 3 pieces of 50, 50 and 30. A
                // token of exactly 50 or fewer is stored whole under "purchaseToken".
                if (jsonDict.ContainsKey("purchaseToken"))
                {
                    string purchaseToken = jsonDict["purchaseToken"];
                    int tokenLen = purchaseToken.Length;
                    if (tokenLen > 50)
                    {
                        int n = (int) Mathf.Ceil(tokenLen / 50f); //计算出段数

                        for (int i = 0; i < n; i++)
                        {
                            // Every piece except the last takes exactly 50 characters; the last
                            // takes the rest, which is 1 to 50 long and so never empty.
                            if (i < n - 1)
                            {
                                string pLen = purchaseToken.Substring(i * 50, 50);
                                if (pLen != null && pLen.Length > 0)
                                {
                                    storePurchaseSuccess["purchaseToken_" + i] = pLen;
                                }

                                DebugUtils.DebugLog("store purse complete purchaseToken" + i + "==" + pLen.Length);
                            }
                            else
                            {
                                string pLen = purchaseToken.Substring(i * 50);
                                if (pLen != null && pLen.Length > 0)
                                {
                                    storePurchaseSuccess["purchaseToken_" + i] = pLen;
                                }

                                DebugUtils.DebugLog("store purse complete purchaseToken" + i + "==" + pLen.Length);
                            }
                        }
                    }
                    else if (purchaseToken != null && purchaseToken.Length > 0)
                    {
                        storePurchaseSuccess["purchaseToken"] = purchaseToken;
                    }


                    // The token log is sent only when the Payload holds a "json" entry, because
                    // the call sits inside that branch.
                    LogController.StorePurchaseSuccessPurchaseToken(product.Name, product.Price, storePurchaseSuccess);
                }
            }

            // The signature is split the same way; for example, 344 characters gives 7 pieces with
            // 44 in the last. Its map already holds productId, purchaseTime and purchaseState from
            // above, so the signature log carries those too.
            if (payLoadDict.ContainsKey("signature"))
            {
                string signature = payLoadDict["signature"];
                int tokenLen = signature.Length;
                if (tokenLen > 50)
                {
                    int n = (int) Mathf.Ceil(tokenLen / 50f); //计算出段数
                    for (int i = 0; i < n; i++)
                    {
                        if (i < n - 1)
                        {
                            string pLen = signature.Substring(i * 50, 50);
                            if (pLen != null && pLen.Length > 0)
                            {
                                storePurchaseSuccessSignature["signature_" + i] = pLen;
                            }

                            DebugUtils.DebugLog("store purse complete signature_" + i + "==" + pLen);
                        }
                        else
                        {
                            string pLen = signature.Substring(i * 50);
                            if (pLen != null && pLen.Length > 0)
                            {
                                storePurchaseSuccessSignature["signature_" + i] = pLen;
                            }

                            DebugUtils.DebugLog("store purse complete" + i + "==" + pLen);
                        }
                    }
                }
                else if (signature != null && signature.Length > 0)
                {
                    storePurchaseSuccessSignature["signature"] = signature;
                }

                LogController.StorePurchaseSuccessSignature(product.Name, product.Price,
                    storePurchaseSuccessSignature);
            }
        }

        // The result log and the ad removal run even when the receipt has no Payload; in that case
        // dcParam holds at most the transaction id.
        LogController.HomeNoAdPurchaseResult(product.Name, product.Price, "success", dcParam);
        WWGMADManager.Instance.HideBanner();
        WWGMADManager.Instance.RemoveAds();
        adPop.SetActive(true);
    }

    public void OnDisable()
    {
        InAppPurchasing.PurchaseFailedWithReason -= purchaseFailed;
        InAppPurchasing.PurchaseCompletedWithProduct -= PurchaseCompleted;
    }

    public void purchaseFailed(IAPProduct product, PurchaseFailureReason purchaseFailureReason)
    {
        // The "fail" log is written for every product, but alerts and ad handling apply only when
        // the name matches the current remove-ads id.
        LogController.HomeNoAdPurchaseResult(product.Name, product.Price, "fail", new Dictionary<string, string>());
        if (product.Name == removeAdPTName)
        {
            switch (purchaseFailureReason)
            {
                case PurchaseFailureReason.PurchasingUnavailable:
                    NativeUI.Alert("Notice", "Purchasing Unavailable");
                    // This flag is set with every native alert shown here; cancelled and declined
                    // payments show nothing and leave it unchanged.
                    ApplicationModel.InAppIngoreFocus = true;
                    break;

                case PurchaseFailureReason.ExistingPurchasePending:
                    NativeUI.Alert("Notice", "Existing Purchase Pending");
                    ApplicationModel.InAppIngoreFocus = true;
                    break;
                case PurchaseFailureReason.ProductUnavailable:
                    NativeUI.Alert("Notice", "Product Unavailable");
                    ApplicationModel.InAppIngoreFocus = true;
                    break;
                case PurchaseFailureReason.SignatureInvalid:
                    NativeUI.Alert("Notice", "Signature Invalid");
                    ApplicationModel.InAppIngoreFocus = true;
                    break;
                case PurchaseFailureReason.UserCancelled:
                    break;
                case PurchaseFailureReason.PaymentDeclined:
                    break;
                // A duplicate transaction is taken as proof of ownership: ads are removed and the
                // popup shown as on success, but with no success log.
                case PurchaseFailureReason.DuplicateTransaction:
                    WWGMADManager.Instance.HideBanner();
                    WWGMADManager.Instance.RemoveAds();
                    adPop.SetActive(true);
                    break;
                case PurchaseFailureReason.Unknown:
                    NativeUI.Alert("Notice", "Unknown Error");
                    ApplicationModel.InAppIngoreFocus = true;
                    break;
            }
        }
    }

    private IEnumerator UpdateCntDown()
    {
        // If no countdown is running when the coroutine starts, it selects the normal product,
        // hides the timer and ends at once.
        if (ApplicationModel.daliySPRemoveAd.isCountDown == false)
        {
            removeAdPTName = "removead";
            cutDownImg.SetActive(false);
        }
        else
        {
            removeAdPTName = "spremovead";
            cutDownImg.SetActive(true);
            TextMeshProUGUI textMesh = cutDownText.GetComponent<TextMeshProUGUI>();
            // The loop runs until isCountDown turns false. When the remaining time reaches zero,
            // it asks ApplicationModel to end the countdown instead of updating the text.
            while (ApplicationModel.daliySPRemoveAd.isCountDown == true)
            {
                int dis = (int)ApplicationModel.GetSpRemoveAdWFCnt();
                if (dis <= 0)
                {
                    ApplicationModel.SetDaliySPRemoveAdEndCutDown();
                }
                else
                {
                    textMesh.text = GameUtils.TimeFormateStr(dis, "MS");
                }

                // Polls about three times a second rather than every frame.
                yield return new WaitForSeconds(0.3f);
            }
            // Once the countdown is over, the normal product id and hidden timer are restored.
            removeAdPTName = "removead";
            cutDownImg.SetActive(false);
        }
    }

}
