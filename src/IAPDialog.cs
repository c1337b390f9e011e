/*
 * Runs the purchase dialog for the no-ads product. Open shows the default content and routes the
 * back button to Close, and StartPurchase asks IAPManager to buy and switches to the purchasing
 * view. The IAPManager success and failure events, handled only while this component is enabled,
 * swap in the result view and start AfterPurchase, which closes the dialog two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAPDialog : MonoBehaviour
{
    public GameObject m_content;
    public Text m_priceText;

    public GameObject m_defaultContent;
    public GameObject m_purchasingContent;
    public GameObject m_purchasedContent;
    public GameObject m_purchaseFailedContent;

    Coroutine m_purchaseRoutine;

    void OnEnable()
    {
        // The price label is refreshed on every enable from the product info stored under
        // noAdsKey.
        m_priceText.text = IAPManager.Instance.GetProductInfo(IAPManager.noAdsKey).Price.ToString();

        IAPManager.OnIAPSuccess += OnPurchaseSuccess;
        IAPManager.OnIAPFailed += OnPurchaseFailed;
    }

    void OnDisable()
    {
        IAPManager.OnIAPSuccess -= OnPurchaseSuccess;
        IAPManager.OnIAPFailed -= OnPurchaseFailed;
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

        m_purchaseRoutine = StartCoroutine(AfterPurchase());
    }

    void OnPurchaseFailed(string reason)
    {
        m_purchasingContent.SetActive(false);
        m_purchaseFailedContent.SetActive(true);

        m_purchaseRoutine = StartCoroutine(AfterPurchase());

    }

    public void Open()
    {
        m_content.SetActive(true);

        m_defaultContent.SetActive(true);
        m_purchasedContent.SetActive(false);
        m_purchasingContent.SetActive(false);
        m_purchaseFailedContent.SetActive(false);

        IngameUIManager.Instance.BackButtonAction = Close;
    }

    IEnumerator AfterPurchase()
    {
        yield return new WaitForSeconds(2f);

        Close();
    }

    public void Close()
    {
        // Stops a pending auto-close so that a manual close and the timer do not both run Close.
        if (m_purchaseRoutine != null)
            StopCoroutine(m_purchaseRoutine);

        m_content.SetActive(false);

        // Hands the back button back to its default action, undoing the routing set in Open.
        IngameUIManager.Instance.SetDefaultBackButtonAction();
    }
}
