/*
 * Sends pocketed balls to rails: AddBall picks one rail by pocket index, while removal by name is
 * sent to every rail.
 */
using UnityEngine;

public class PocketManager : MonoBehaviour {
	
	public BallOnRail[] rail;
	
	public int 			Pocket;
	public string 		Name; 
	public Transform 	Ball; 
	
	public bool 		TestAddBall;
	public bool 		TestRemoveBall;
	public bool 		TestRemoveAllBalls;
	
	/// <summary>
	/// The pocket number indexes the rail array directly, so it must be in range.
	/// </summary>
	public void AddBall(int pocket,string name,Transform ball)
	{
		rail[pocket].AddBall(name, ball);
	}
	public void RemoveBall(string name)
	{
		foreach (BallOnRail singleRail in rail)
		{
			singleRail.RemoveBall(name);
		}
	}
	public void RemoveAllBalls()
	{
		foreach (BallOnRail singleRail in rail)
		{
			singleRail.RemoveAllBalls();
		}
	}
}
