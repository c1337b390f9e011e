/*
 * Shows an exit confirmation that sends the back button to quitting while it is open; cancelling
 * hides it and restores the default back action.
 */
using System.Diagnostics;

using UnityEngine;

public class ExitDialog : MonoBehaviour
{
    public GameObject m_content;

    public void Open()
    {
        m_content.SetActive(true);
        SingletonBehaviour<IngameUIManager>.Instance.BackButtonAction = Exit;
    }

    public void Exit()
    {
        Process.GetCurrentProcess().Kill();
    }

    public void Cancel()
    {
        m_content.SetActive(false);
        SingletonBehaviour<IngameUIManager>.Instance.SetDefaultBackButtonAction();
    }
}
