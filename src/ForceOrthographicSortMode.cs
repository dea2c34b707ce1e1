using UnityEngine;
 
[RequireComponent(typeof(Camera))]
public class ForceOrthographicSortMode : MonoBehaviour
{
	//This script is added as a component to a camera in the scene.
	//The camera set to using it will draw in the correct order for 2D sprites.

	public void ForceOrthographic()
	{
		// Sorts transparent objects by view-axis depth instead of distance to the camera, which
		// suits flat sprites.
		GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
	}
}
