using UnityEngine;

/// <summary>
/// A ball drawn either as its 3D mesh or as a camera-facing sprite.
/// </summary>
public class BallProperties : MonoBehaviour
{
	public BallSprite ballSprite;

	public void SetSprite(bool sprite)
	{
		ballSprite.gameObject.SetActive(sprite);
		renderer.enabled = !sprite;
	}
}
