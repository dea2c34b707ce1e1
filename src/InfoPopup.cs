/*
 * Opens and closes a popup by toggling its panel and background tweens, while flagging GlobalBase
 * as in transition.
 */
using System.Collections;
using UnityEngine;

public class InfoPopup : MonoBehaviour
{
	public ToggleColliders toggleColliders;

	public TweenAlpha backgroundAlpha;

	public TweenPosition popupPanel;

	public ToggleColliders[] CommonObjectsToDisable;

	public GlobalBase GB;

	public void InitPopup()
	{
		GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		// ClosePopup relies on GB being assigned here, so InitPopup must run first.
		GB.inTransition = true;
		popupPanel.Toggle();
		backgroundAlpha.Toggle();
	}

	public void ClosePopup()
	{
		backgroundAlpha.Toggle();
		popupPanel.Toggle();
		StartCoroutine(DelayedDisable());
	}

	private IEnumerator DelayedDisable()
	{
		// The delay lets the closing tweens play before the object is deactivated.
		yield return new WaitForSeconds(0.6f);
		GB.inTransition = false;
		gameObject.SetActive(false);
	}
}
