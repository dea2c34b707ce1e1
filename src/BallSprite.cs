using UnityEngine;

/// <summary>
/// Keeps a ball's sprite facing the camera it is drawn for.
/// </summary>
public class BallSprite : MonoBehaviour
{
	public Camera target;

	void Update()
	{
		if (target)
		{
			transform.LookAt(target.transform.position);
		}
	}
}
