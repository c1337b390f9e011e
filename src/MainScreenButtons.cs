/*
 * Sets up the main menu badges and platform-specific buttons. Start decides whether the new-levels
 * sign stays visible, shows the customization badge when it applies, and on Android swaps iOS-only
 * buttons for Android ones. The customization badge is rechecked each time ResourceManager reports
 * a money change, for as long as the component is enabled.
 */
using UnityEngine;

public class MainScreenButtons : MonoBehaviour
{
    public GameObject[] m_buttonsIOSOnly;
    public GameObject[] m_buttonsAndroidOnly;

    public GameObject m_newLevelsSign;
    public GameObject m_newCustomizationSign;

    void Start ()
    {
        // The sign is marked as shown only after this check, so it stays visible on the first
        // Start and is hidden on every later one.
        if (SaveData.HasNewLevelsSignShown())
        {
            m_newLevelsSign.SetActive(false);
        }

        SaveData.SaveNewLevelsSignShown();

        UpdateCustomizationNotificationStatus();

        // Only Android changes these buttons; on any other platform they keep their state from the
        // scene.
        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0; i < m_buttonsAndroidOnly.Length; i++)
            {
                m_buttonsAndroidOnly[i].SetActive(true);
            }

            for (int i = 0; i < m_buttonsIOSOnly.Length; i++)
            {
                m_buttonsIOSOnly[i].SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        ResourceManager.OnMoneyAmountChanged += UpdateCustomizationNotificationStatus;
    }

    void OnDisable()
    {
        ResourceManager.OnMoneyAmountChanged -= UpdateCustomizationNotificationStatus;
    }

    void UpdateCustomizationNotificationStatus()
    {
        // Hiding first means the badge ends up visible only when the player can afford an item and
        // still has items left to get.
        m_newCustomizationSign.SetActive(false);

        if (ResourceManager.HasMoreMoneyThan(ResourceManager.CustomizationItemCost))
        {
            if (!SaveData.HasPlayerGotAllCustomizationItems())
            {
                m_newCustomizationSign.SetActive(true);
            }
        }
    }

    public void HideNewLevelsSign()
    {
        m_newLevelsSign.SetActive(false);
    }

    public void HideNewCustomizationSign()
    {
        m_newCustomizationSign.SetActive(false);
    }
}
