/*
 * Runs a timed gift sequence that gives the player one random locked customization item.
 * StartSequence runs a coroutine that brings in the wizard and smoke effects. It then picks,
 * unlocks, saves and equips the item, and shows it. It enables the take button last. AcceptGift
 * passes the stored item back to the CustomizationPage and closes the page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReceiveItemPage : MonoBehaviour
{
    public GameObject m_content;

    public ParticleSystem m_smoke;
    public ParticleSystem m_smoke2;
    public ParticleSystem m_flash;

    public Animation m_wizardAnim;

    public AnimationClip m_wizardAppearClip;
    public AnimationClip m_wizardDisappearClip;

    public GameObject m_takeButton;

    public GameObject m_presentParent;

    public GameObject m_hatParent;
    public GameObject m_trailParent;
    public Image m_hatImage;
    public Image m_trailImage;

    public AudioClip m_receiveItemAudioClip;

    /// <summary>
    /// Set partway through Sequence and read by AcceptGift; it stays unset until a sequence has
    /// reached the pick step.
    /// </summary>
    private CustomizationItemDefinition m_itemDef;

    void Start ()
    {
        HideStuff();
    }

    public void StartSequence()
    {
        StartCoroutine(Sequence());
    }

    void HideStuff()
    {
        m_presentParent.SetActive(false);
        m_takeButton.SetActive(false);

        m_smoke.gameObject.SetActive(false);
        m_smoke2.gameObject.SetActive(false);
        m_flash.gameObject.SetActive(false);
        m_wizardAnim.gameObject.SetActive(false);
        m_hatParent.SetActive(false);
        m_trailParent.SetActive(false);
    }

    IEnumerator Sequence()
    {
        // Resetting every effect first lets the sequence run again cleanly after an earlier run
        // left objects active.
        HideStuff();

        m_content.SetActive(true);

        // The waits add up to 0.35 + 0.3 + 1 + 2.5 + 0.5 + 1 = 5.65 seconds before the take button
        // appears.
        yield return new WaitForSeconds(0.35f);

        AudioManager.Instance.PlaySFX(m_receiveItemAudioClip, 1f, 1f);

        yield return new WaitForSeconds(0.3f);

        // The object is activated first, as an inactive object does not start its clip.
        m_wizardAnim.gameObject.SetActive(true);

        m_wizardAnim.Play(m_wizardAppearClip.name);

        yield return new WaitForSeconds(1f);

        m_smoke.gameObject.SetActive(true);
        m_smoke2.gameObject.SetActive(true);

        Animation anim = m_smoke.GetComponent<Animation>();
        Animation anim2 = m_smoke2.GetComponent<Animation>();

        anim.Play();
        anim2.Play();

        yield return new WaitForSeconds(2.5f);

        m_smoke.gameObject.SetActive(false);
        m_smoke2.gameObject.SetActive(false);
        m_flash.gameObject.SetActive(true);

        // The item is unlocked, saved as current and equipped here, before the player presses
        // take, so leaving the page early still keeps the gift.
        m_itemDef = SaveData.GetRandomLockedCustomizationItem();

        // An item type other than Hat or Trail shows no parent and saves nothing, but it is still
        // assigned below.
        if (m_itemDef.Item.m_type == CustomizationItem.ItemType.Hat)
        {
            m_hatParent.SetActive(true);

            SaveData.UnlockHatByIndex(m_itemDef.Index);
            SaveData.SaveCurrentHatIndex(m_itemDef.Index);
        }
        else if (m_itemDef.Item.m_type == CustomizationItem.ItemType.Trail)
        {
            m_trailParent.SetActive(true);

            SaveData.UnlockTrailByIndex(m_itemDef.Index);
            SaveData.SaveCurrentTrailIndex(m_itemDef.Index);
        }

        CharacterCustomization.Instance.AssignItem(m_itemDef);

        // Both images get the sprite, but only the parent that matches the item type is visible.
        m_hatImage.sprite = m_itemDef.Sprite;
        m_trailImage.sprite = m_itemDef.Sprite;

        m_presentParent.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        m_wizardAnim.Play(m_wizardDisappearClip.name);

        yield return new WaitForSeconds(1.0f);

        m_wizardAnim.gameObject.SetActive(false);
        m_flash.gameObject.SetActive(false);

        // Enabling the button last ensures AcceptGift can only be pressed after m_itemDef has been
        // set.
        m_takeButton.SetActive(true);
    }

    public void AcceptGift()
    {
        FindObjectOfType<CustomizationPage>().ReturnFromGiftGiving(m_itemDef);

        Close();
    }

    public void Close()
    {
        m_content.SetActive(false);
    }
}
