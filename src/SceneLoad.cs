/*
 * Saves the chosen level, clamped to 0–15, under a league or practice key according to
 * GlobalBase's match mode, then waits 1.3 seconds and loads the venue loader scene.
 */
using UnityEngine;
using System.Collections;

public class SceneLoad : MonoBehaviour {
	
	int previousScene;
	GlobalBase GB;
	
	void Start () 
	{
		GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();		
	}	
	public void LoadMainMenu ()
	{			
		previousScene = Application.loadedLevel;
		StartCoroutine(DelayedLoad(1));
	}	
	
	public void LoadLevel (int i)
	{
		if(GB.IsLeagueMatch)
		{			
			if(i<0) 
				i=0;
			if(i>15) 
				i=15;			
			GB.MyPrefs_SetInt("CurrentLeagueLevel",i);
			Debug.Log("Saved CurrentLeagueLevel "+i);
		}	
		else
		{
			if(i<0)
				i = 0;
			if(i>15)
				i = 15;
			GB.MyPrefs_SetInt("CurrentPracticeLevel",i);
			Debug.Log("Saved CurrentPracticeLevel: "+i);
		}
		StartCoroutine(DelayedLoadLevel());
	}
	IEnumerator DelayedLoadLevel()
	{		
		yield return new WaitForSeconds(1.3f);		
		Application.LoadLevel("VenueLoader");
	}
	IEnumerator DelayedLoad (int i)
	{	
		previousScene = Application.loadedLevel;
		yield return new WaitForSeconds(1.3f);
		// An argument of 1 loads the front-end loader by name; any other value loads the scene
		// with that build index.
		if(i==1)
			Application.LoadLevel("FrontEndLoader");
		else
			Application.LoadLevel(i);	
	}
}
