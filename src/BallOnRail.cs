using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rail a pocket's balls roll onto: balls sit one slot apart along the rail's forward axis.
/// </summary>
public class BallOnRail : MonoBehaviour
{
	public float slotSpacing = 0.0525f;
	public List<string> ballNames = new List<string>();
	public List<Transform> balls = new List<Transform>();

	public void AddBall(string name, Transform ball)
	{
		ballNames.Add(name);
		balls.Add(ball);
		PlaceBalls();
	}

	public void RemoveBall(string name)
	{
		int i = ballNames.IndexOf(name);
		if (i == -1)
		{
			return;
		}
		ballNames.RemoveAt(i);
		balls.RemoveAt(i);
		PlaceBalls();
	}

	public void RemoveAllBalls()
	{
		ballNames.Clear();
		balls.Clear();
	}

	void PlaceBalls()
	{
		for (int i = 0; i < balls.Count; i++)
		{
			balls[i].position = transform.position + transform.forward * (slotSpacing * i);
		}
	}
}
