/*
 * Runs a popup that unlocks a level either by watching an incentivized ad or by buying the premium
 * product. A finished ad unlocks m_sceneToHandle at once and closes the dialog through the parent
 * LevelSelection. A purchase success, purchase failure or ad failure instead shows its result
 * view, then closes after two seconds. Event subscriptions last only while the popup is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevelPopup : MonoBehaviour
{
    public GameObject m_content;
    public Text m_priceText;

    public GameObject m_defaultContent;
    public GameObject m_purchasingContent;
    public GameObject m_purchasedContent;
    public GameObject m_purchaseFailedContent;
    public GameObject m_adFailedContent;

    void OnEnable()
    {
        // The price shown comes from the product under noAdsKey, read each time the popup is
        // enabled.
        m_priceText.text = IAPManager.Instance.GetProductInfo(IAPManager.noAdsKey).Price.ToString();

        IAPManager.OnIAPSuccess += OnPurchaseSuccess;
        IAPManager.OnIAPFailed += OnPurchaseFailed;

        AdManager.OnAdFinished += UnlockLevel;
        AdManager.OnAdFailed += AdShowFailed;
    }
    void OnDisable()
    {
        IAPManager.OnIAPSuccess -= OnPurchaseSuccess;
        IAPManager.OnIAPFailed -= OnPurchaseFailed;

        AdManager.OnAdFinished -= UnlockLevel;
        AdManager.OnAdFailed -= AdShowFailed;
    }

    public void StartVideo()
    {
        AdManager.Instance.ShowIncentivizedAd();
    }

    /// <summary>
    /// Must be set through SetSceneToHandle before the ad finishes, because UnlockLevel passes it
    /// straight to SaveData.UnlockLevel.
    /// </summary>
    string m_sceneToHandle;
    public void SetSceneToHandle(string scene)
    {
        m_sceneToHandle = scene;
    }

    void UnlockLevel()
    {
        SaveData.UnlockLevel(m_sceneToHandle);

        // Closing goes through the parent LevelSelection, so the popup must sit under one in the
        // hierarchy.
        LevelSelection sel = GetComponentInParent<LevelSelection>();
        sel.CloseUnlockDialog();
    }

    void AdShowFailed()
    {
        m_purchasingContent.SetActive(false);
        m_adFailedContent.SetActive(true);

        // Every result path ends in Aftermath, which waits two seconds and then calls Close.
        m_purchaseRoutine = StartCoroutine(Aftermath());
    }

    public void StartPurchase()
    {
        IAPManager.Instance.BuyPremium();

        m_defaultContent.SetActive(false);
        m_purchasingContent.SetActive(true);
    }

    void OnPurchaseSuccess()
    {
        m_purchasingContent.SetActive(false);
        m_purchasedContent.SetActive(true);

        m_purchaseRoutine = StartCoroutine(Aftermath());
    }

    void OnPurchaseFailed(string reason)
    {
        m_purchasingContent.SetActive(false);
        m_purchaseFailedContent.SetActive(true);

        m_purchaseRoutine = StartCoroutine(Aftermath());
    }

    /// <summary>
    /// Every content state is reset on each open, the failed video included.
    /// </summary>
    public void Open()
    {
        m_content.SetActive(true);

        m_defaultContent.SetActive(true);

        m_purchasedContent.SetActive(false);
        m_purchasingContent.SetActive(false);
        m_purchaseFailedContent.SetActive(false);
        m_adFailedContent.SetActive(false);

        IngameUIManager.Instance.BackButtonAction = Close;
    }

    /// <summary>
    /// Holds only the latest Aftermath routine; Close stops it so a manual close is not followed by
    /// a second one.
    /// </summary>
    Coroutine m_purchaseRoutine;
    public void Close()
    {
        // Stopping the timer first prevents Aftermath from calling CloseUnlockDialog again after
        // the dialog is already closed.
        if (m_purchaseRoutine != null)
        {
            StopCoroutine(m_purchaseRoutine);
        }

        LevelSelection sel = GetComponentInParent<LevelSelection>();
        sel.CloseUnlockDialog();
    }

    IEnumerator Aftermath()
    {
        yield return new WaitForSeconds(2);

        Close();
    }
}
