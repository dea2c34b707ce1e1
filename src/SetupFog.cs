/*
 * When useFog is set, Start turns on linear scene fog with a fixed colour and fixed start and end
 * distances.
 */
using UnityEngine;

public class SetupFog : MonoBehaviour {
	
	public bool useFog = false;		
	
	void Start () {
		if(useFog)
		{
			RenderSettings.fog = true;
			RenderSettings.fogMode = FogMode.Linear;
			RenderSettings.fogColor = new Color32(86,25,25,0);
			RenderSettings.fogStartDistance = 834f;
			RenderSettings.fogEndDistance = 2086f;
		}
	}	
}
