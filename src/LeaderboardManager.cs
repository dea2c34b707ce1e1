using UnityEngine;

/// <summary>
/// Marks the scene's leaderboard object; GlobalBase finds it by type.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
}
