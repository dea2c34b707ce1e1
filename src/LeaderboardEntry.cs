/*
 * Fills the position, name and score labels of one leaderboard row.
 */
using UnityEngine;

public class LeaderboardEntry : MonoBehaviour
{
	public UILabel playerPosition;

	public UILabel playerName;

	public UILabel playerScore;

	public void Setup(int position, string name, int score)
	{
		playerPosition.text = position.ToString();
		playerName.text = name;
		playerScore.text = score.ToString();
	}
}
