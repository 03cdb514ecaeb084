/*
 * Remove-ads offer popup. On enable it records today's pop, fades in a dark panel, slides the
 * background up and subscribes to EasyMobile purchase events. The purchase button applies ad
 * removal directly if a purchase is already recorded; otherwise it buys "spremovead". Completion
 * reads the receipt JSON, logs its fields with long token and signature values split into
 * 50-character pieces, removes ads and slides the popup out. ItemMoveOut ends by asking
 * playManager to close and deactivating this object, which unsubscribes the events.
 */
using DG.Tweening;
using EasyMobile;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class SPRemoveAd : GameParentScript
{
    [SerializeField]
    private GameObject adPop;
    [SerializeField]
    private GameObject bg;
    [SerializeField]
    private Image imgPanel;
    [HideInInspector]
    public PlayController playManager;

    private UIScreenPos bgPos;

    public void OnEnable()
    {
        // The first enable computes the background's on-screen and below-screen positions and
        // keeps them. Later enables just move the background back below the screen.
        if (bgPos == null)
        {
            bgPos = GameUtils.SetUIToButtomScreen(bg);
        }
        else
        {
            bg.transform.localPosition = bgPos.endPos;
        }

        // Counts this pop toward the daily limit that ShowSpRemoveAdPage checks.
        ApplicationModel.AdDaliySPRemoveAdDailySpPopTime();
        // The panel starts fully transparent; ItemMoveIn fades it to 0.8.
        imgPanel.color = new Color(0, 0, 0, 0);
        LogController.GameSpRemoveAdIn();

        ItemMoveIn();
        // Subscribed on enable and removed on disable, so only a visible popup reacts to
        // purchases.
        InAppPurchasing.PurchaseFailedWithReason += purchaseFailed;
        InAppPurchasing.PurchaseCompletedWithProduct += PurchaseCompleted;
    }

    public void OnDisable()
    {
        InAppPurchasing.PurchaseFailedWithReason -= purchaseFailed;
        InAppPurchasing.PurchaseCompletedWithProduct -= PurchaseCompleted;
    }


    public void OnCloseBtnClick()
    {
        // The daily countdown only starts while ads are still on.
        if (!WWGMADManager.Instance.AdRemoved)
        {
            ApplicationModel.StartDaliySpRemoveAdCutDown();
        }
        LogController.SPRemoveAdCloseClick();
        ItemMoveOut();
    }

    public void OnPurchaseBtnClick()
    {
        MusicController.PlaySoundByName("button");
        if (WWGMADManager.Instance.AdRemoved)
        {//已经是去广告状态了
            return;
        }
        // A purchase is recorded but ads still show, so removal is applied locally and adPop is
        // shown instead of buying again.
        if (ApplicationModel.CheckPurchasedRemovedAd())
        {//已购买去广告，说明恢复漏了，需要恢复处理
            WWGMADManager.Instance.HideBanner();
            WWGMADManager.Instance.RemoveAds();
            adPop.SetActive(true);
        }
        else
        {
            // Set before the store call starts.
            ApplicationModel.InAppPurchaseClick = true;
            LogController.SPRemoveAdPruchaseClick();
            InAppPurchasing.Purchase("spremovead");
        }

    }

    public void purchaseFailed(IAPProduct product, PurchaseFailureReason purchaseFailureReason)
    {
        // A duplicate transaction for this product means it is already owned, so it is handled
        // like the restore path with no failure log.
        if (product.Name == "spremovead" && purchaseFailureReason == PurchaseFailureReason.DuplicateTransaction)
        {
            adPop.SetActive(true);
            WWGMADManager.Instance.HideBanner();
            WWGMADManager.Instance.RemoveAds();
        }
        else
        {
            // Logged with an empty extra-data dictionary.
            LogController.SpRemoveAdPurchaseResult(product.Name, product.Price, "fail", new Dictionary<string, string>());
            switch (purchaseFailureReason)
            {
                case PurchaseFailureReason.PurchasingUnavailable: NativeUI.Alert("Notice", "Purchasing Unavailable"); break;
                case PurchaseFailureReason.ExistingPurchasePending: NativeUI.Alert("Notice", "Existing Purchase Pending"); break;
                case PurchaseFailureReason.ProductUnavailable: NativeUI.Alert("Notice", "Product Unavailable"); break;
                case PurchaseFailureReason.SignatureInvalid: NativeUI.Alert("Notice", "Signature Invalid"); break;
                // A user cancellation shows no alert.
                case PurchaseFailureReason.UserCancelled: break;
                case PurchaseFailureReason.DuplicateTransaction: NativeUI.Alert("Notice", "Duplicate Transaction"); break;
                case PurchaseFailureReason.Unknown: NativeUI.Alert("Notice", "Unknown error"); break;
            }
        }
    }


    public void PurchaseCompleted(IAPProduct product, Product productinfo)
    {
        // The receipt is nested JSON: an outer object with a Payload string, which holds a json
        // string and a signature, and the json holds productId, purchaseTime, purchaseState and
        // purchaseToken.
        ProductDefinition productDefinition = productinfo.definition;
        ProductMetadata productData = productinfo.metadata;
        string productReceipt = productinfo.receipt;
        string transactionID = productinfo.transactionID;

        // dicInfo feeds the result log, dicInfo2 the token log and dicInfo3 the signature log.
        Dictionary<string, string> dicInfo = new Dictionary<string, string>();
        Dictionary<string, object> dicInfo2 = new Dictionary<string, object>();
        Dictionary<string, object> dicInfo3 = new Dictionary<string, object>();
        if (transactionID != null && transactionID.Length > 0)
        {
            // Only the result log gets the fixed prefix on the transaction id.
            dicInfo["transactionID"] = "ALVIVIK_" + transactionID;
            dicInfo2["transactionID"] = transactionID;
        }

        // Each level is read as a string-to-string dictionary, so the values at these levels are
        // expected to be strings.
        Dictionary<string, string> receiptDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(productReceipt);
        if (receiptDic.ContainsKey("Payload"))
        {
            string payload = receiptDic["Payload"];
            Dictionary<string, string> payloadDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(payload);

            if (payloadDic.ContainsKey("json"))
            {
                string json = payloadDic["json"];
                Dictionary<string, string> jsonDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                if (jsonDic.ContainsKey("productId"))
                {
                    string productIdStr = jsonDic["productId"];
                    if (productIdStr != null && productIdStr.Length > 0)
                    {
                        dicInfo2["productId"] = productIdStr;
                        dicInfo["productId"] = productIdStr;
                        dicInfo3["productId"] = productIdStr;
                    }
                }
                if (jsonDic.ContainsKey("purchaseTime"))
                {
                    string purchaseTimeStr = jsonDic["purchaseTime"];
                    if (purchaseTimeStr != null && purchaseTimeStr.Length > 0)
                    {
                        dicInfo2["purchaseTime"] = purchaseTimeStr;
                        dicInfo["purchaseTime"] = "ALVIVIK_" + purchaseTimeStr;
                        dicInfo3["purchaseTime"] = purchaseTimeStr;
                    }
                }
                if (jsonDic.ContainsKey("purchaseState"))
                {
                    string purchaseStateStr = jsonDic["purchaseState"];
                    if (purchaseStateStr != null && purchaseStateStr.Length > 0)
                    {
                        dicInfo2["purchaseState"] = purchaseStateStr;
                        dicInfo["purchaseState"] = purchaseStateStr;
                        dicInfo3["purchaseState"] = purchaseStateStr;
                    }
                }
                if (jsonDic.ContainsKey("purchaseToken"))
                {
                    string purchaseToken = jsonDic["purchaseToken"];
                    int length = purchaseToken.Length;
                    if (length > 50)
                    {
                        // Values longer than 50 characters are split into numbered keys. A length
                        // of 120 gives ceil(2.4) = 3 pieces, purchaseToken_0 to purchaseToken_2,
                        // covering 0–49, 50–99 and 100–119.
                        int tokenCount = (int)Mathf.Ceil(length * 1f / 50);
                        for (int n = 0; n < tokenCount; n++)
                        {
                            if (n < tokenCount - 1)
                            {
                                string cutStr = purchaseToken.Substring(n * 50, 50);
                                if (cutStr != null && cutStr.Length > 0)
                                {
                                    dicInfo2["purchaseToken_" + n] = cutStr;
                                }
                                DebugUtils.DebugLog("store purse complete purchaseToken" + n + "==" + cutStr.Length);
                            }
                            else
                            {
                                // The last piece takes the rest of the string, 1 to 50 characters.
                                string cutStr = purchaseToken.Substring(n * 50);
                                if (cutStr != null && cutStr.Length > 0)
                                {
                                    dicInfo2["purchaseToken_" + n] = cutStr;
                                }
                                DebugUtils.DebugLog("store purse complete purchaseToken" + n + "==" + cutStr.Length);
                            }


                        }
                    }
                    else
                    {
                        // A token of 50 characters or fewer is stored whole under one key.
                        if (purchaseToken != null && purchaseToken.Length > 0)
                        {
                            dicInfo2["purchaseToken"] = purchaseToken;
                        }
                    }

                    // The token log is sent only when the receipt has a purchaseToken.
                    LogController.StorePurchaseSuccessPurchaseToken(product.Name, product.Price, dicInfo2);
                }
            }

            if (payloadDic.ContainsKey("signature"))
            {
                string signature = payloadDic["signature"];

                int length = signature.Length;
                if (length > 50)
                {
                    // Same 50-character split, with signature_n keys added to dicInfo3 next to the
                    // productId, purchaseTime and purchaseState already there.
                    int tokenCount = (int)Mathf.Ceil(length * 1f / 50);
                    for (int n = 0; n < tokenCount; n++)
                    {
                        if (n < tokenCount - 1)
                        {
                            string cutStr = signature.Substring(n * 50, 50);

                            if (cutStr != null && cutStr.Length > 0)
                            {
                                dicInfo3["signature_" + n] = cutStr;
                            }
                            DebugUtils.DebugLog("store purse complete signature_" + n + "==" + cutStr);
                        }
                        else
                        {
                            string cutStr = signature.Substring(n * 50);
                            if (cutStr != null && cutStr.Length > 0)
                            {
                                dicInfo3["signature_" + n] = cutStr;
                            }
                            DebugUtils.DebugLog("store purse complete" + n + "==" + cutStr);
                        }
                    }
                }
                else
                {
                    if (signature != null && signature.Length > 0)
                    {
                        dicInfo3["signature"] = signature;
                    }

                }



                LogController.StorePurchaseSuccessSignature(product.Name, product.Price, dicInfo3);
            }
        }

        // Ads are removed whatever the receipt contained.
        WWGMADManager.Instance.HideBanner();
        WWGMADManager.Instance.RemoveAds();

        LogController.SpRemoveAdPurchaseResult(product.Name, product.Price, "success", dicInfo);
        ItemMoveOut();
    }



    public void ItemMoveIn()
    {
        // The panel finishes fading in before the background slides up to its on-screen position.
        imgPanel.DOFade(0.8f, 0.3f).OnComplete(()=>
        {
            GameUtils.UIBottomToTargetTween(bg, bgPos.oriPos);
        });
    }

    public void ItemMoveOut()
    {
        // This reverses ItemMoveIn: slide down, then fade out. Only then is clickable restored,
        // the controller's close hook called by name, and this object deactivated.
        GameUtils.UITargetToButtomTween(bg, bgPos.endPos).OnComplete(() =>
        {
            imgPanel.DOFade(0f, 0.3f).OnComplete(()=>
            {
                clickable = true;
                playManager.Invoke("CloseSpRemoveAdPage", 0);
                gameObject.SetActive(false);
            });
        });
    }
}
