/*
 * Opens a popup by toggling its panel and background tweens, enabling its colliders and disabling
 * those of the listed common objects. Closing reverses the tweens, then later hides this object
 * and restores those colliders.
 */
using UnityEngine;
using System.Collections;

public class ResetPopup : MonoBehaviour {
	
	public ToggleColliders			toggleColliders;
	public TweenAlpha				backgroundAlpha;
	public TweenPosition			popupPanel;
	public ToggleColliders[] 		CommonObjectsToDisable;
	
	public void InitPopup() 
	{
		toggleColliders.EnableColliders(true);
		for(int go = 0; go < CommonObjectsToDisable.Length; go++) 
		{
			CommonObjectsToDisable[go].EnableColliders(false);
		}
		
		popupPanel.Toggle();
		backgroundAlpha.Toggle();
	}
	
	public void ClosePopup() 
	{
		toggleColliders.EnableColliders(false);
		backgroundAlpha.Toggle();
		popupPanel.Toggle();	
		StartCoroutine(DelayedDisable());
	}
	
	IEnumerator DelayedDisable() 
	{
		// The wait gives the closing tweens time to play before the object is deactivated.
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
		
		for(int go = 0; go < CommonObjectsToDisable.Length; go++) 
		{
			CommonObjectsToDisable[go].EnableColliders(true);
		}
	}
}
