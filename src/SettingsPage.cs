/*
 * Runs the settings page: a platform-specific default view, a language subpage and a
 * purchase-restore flow. RestorePurchases hides the buttons and shows a waiting view. The
 * IAPManager success or failure event then shows the result. Two seconds later, Open runs again to
 * reset everything. Close stops any pending reset so a closed page does not reopen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsPage : MonoBehaviour
{
    public GameObject m_content;
    public GameObject m_defaultContentIOS;
    public GameObject m_defaultContentAndroid;
    public GameObject m_languagePage;

    public GameObject m_buttonsContent;

    public GameObject m_restoreContent;
    public GameObject m_restoredContent;
    public GameObject m_restoreFailedContent;

    /// <summary>
    /// Holds only the most recent AfterRestore routine, which is the one Close must stop.
    /// </summary>
    Coroutine m_restoreRoutine;

    void OnEnable()
    {
        IAPManager.OnRestoredPurchases += OnRestoredPurchases;
        IAPManager.OnRestoredFailed += OnRestoredFailed;
    }

    void OnDisable()
    {
        IAPManager.OnRestoredPurchases -= OnRestoredPurchases;
        IAPManager.OnRestoredFailed -= OnRestoredFailed;
    }

    /// <summary>
    /// Open also acts as the reset that AfterRestore uses: every restore state and subpage is
    /// hidden, and only the button and default views come back.
    /// </summary>
    public void Open()
    {
        m_buttonsContent.SetActive(true);

        m_restoreContent.SetActive(false);
        m_restoredContent.SetActive(false);
        m_restoreFailedContent.SetActive(false);

        m_defaultContentIOS.SetActive(false);
        m_defaultContentAndroid.SetActive(false);

        m_languagePage.SetActive(false);

        // Every platform except iPhone gets the Android content, the editor included.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_defaultContentIOS.SetActive(true);
        }
        else
        {
            m_defaultContentAndroid.SetActive(true);
        }

        m_content.SetActive(true);

        IngameUIManager.Instance.BackButtonAction = Close;
    }

    public void OpenLanguagePage()
    {
        m_defaultContentIOS.SetActive(false);
        m_defaultContentAndroid.SetActive(false);

        m_languagePage.SetActive(true);
    }

    public void Close()
    {
        // Without this, a restore result shortly before closing would call Open two seconds later
        // and reopen the page.
        if (m_restoreRoutine != null)
        {
            StopCoroutine(m_restoreRoutine);
        }

        m_defaultContentIOS.SetActive(false);
        m_defaultContentAndroid.SetActive(false);

        IngameUIManager.Instance.SetDefaultBackButtonAction();
        m_content.SetActive(false);
    }

    /// <summary>
    /// The request is sent before the view changes, and its outcome arrives only through the
    /// OnRestoredPurchases or OnRestoredFailed events.
    /// </summary>
    public void RestorePurchases()
    {
        IAPManager.Instance.RestorePurchases();

        m_buttonsContent.SetActive(false);
        m_restoreContent.SetActive(true);
    }

    void OnRestoredPurchases()
    {
        m_restoreContent.SetActive(false);
        m_restoredContent.SetActive(true);

        m_restoreRoutine = StartCoroutine(AfterRestore());
    }

    void OnRestoredFailed()
    {
        m_restoreContent.SetActive(false);
        m_restoreFailedContent.SetActive(true);

        m_restoreRoutine = StartCoroutine(AfterRestore());
    }

    IEnumerator AfterRestore()
    {
        yield return new WaitForSeconds(2);

        Open();
    }
}
