/*
 * Each frame, a primary mouse press raises the static OnTap event and then has GameManager check
 * collectibles. This only happens while taps are allowed and the game state is GameOn. R restarts
 * the level regardless of state.
 */
using UnityEngine;

public class UserControl : MonoBehaviour
{
    /// <summary>
    /// Starts true. The tutorial switches it through SetCanTap.
    /// </summary>
    private bool m_canTap = true;

    public static System.Action OnTap;

    public void SetCanTap(bool canTap)
    {
        m_canTap = canTap;
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && m_canTap && GameManager.Instance.State == GameState.GameOn)
        {
            if (OnTap != null) OnTap();
            GameManager.Instance.CheckCollectibles();
        }
        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneHandler.RestartLevel();
        }
    }
}
