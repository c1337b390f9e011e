/*
 * Displays the player's money amount and refreshes it whenever ResourceManager reports a change
 * while this component is enabled, playing an animation on each update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyIndicator : SingletonBehaviour<CurrencyIndicator>
{
    public Text m_text;
    public Animation m_animator;
    public GameObject m_content;

    void Start()
    {
        m_text.text = ResourceManager.GetCurrentMoneyAmount().ToString();
    }

    public void Show()
    {
        m_content.SetActive(true);
    }

    public void Hide()
    {
        m_content.SetActive(false);
    }

    void OnEnable()
    {
        ResourceManager.OnMoneyAmountChanged += UpdateAmount;
    }

    void OnDisable()
    {
        // Unsubscribing keeps the static event from calling into a disabled or destroyed
        // indicator.
        ResourceManager.OnMoneyAmountChanged -= UpdateAmount;
    }

    void UpdateAmount()
    {
        m_text.text = ResourceManager.GetCurrentMoneyAmount().ToString();
        m_animator.Play();
    }

    public void Highlight()
    {
        m_animator.Play();
    }
}
