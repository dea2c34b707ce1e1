// Stand-in for ProFlares, an outside lens-flare renderer: a plain replacement that draws nothing
// and only keeps the camera it is told to draw for.
using UnityEngine;

public class ProFlareBatch : MonoBehaviour
{
	public Camera GameCamera;

	public void SwitchCamera(Camera camera) { GameCamera = camera; }

	public void ForceRefresh() { }
}

public class ProFlare : MonoBehaviour { }
