using UnityEngine;

/// <summary>
/// Switches every collider under this object on or off, so touches reach only what is in front.
/// </summary>
public class ToggleColliders : MonoBehaviour
{
	public void EnableColliders(bool state)
	{
		foreach (Collider c in GetComponentsInChildren<Collider>(true))
		{
			c.enabled = state;
		}
	}
}
