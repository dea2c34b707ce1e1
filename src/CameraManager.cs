using UnityEngine;

public class CameraManager : MonoBehaviour {

	public Camera orbitCamera;						// if there's no orbit camera, this will stay null
	/// <summary>
	/// Each entry is a Camera reference; the array may be empty.
	/// </summary>
	public Camera[] gameCamera;					// game cameras

}
