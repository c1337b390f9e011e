/*
 * Opens either the leaderboard or the achievements screen through GameCenterManager, depending on
 * the type set for this button.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour
{
    public enum Type
    {
        Leaderboard,
        Achievements
    }
    public Type m_type;

    public void Open()
    {
        if (m_type == Type.Leaderboard)
        {
            GameCenterManager.ShowLeaderboardUI();
        }
        else if (m_type == Type.Achievements)
        {
            GameCenterManager.ShowAchievementsUI();
        }
    }
}
