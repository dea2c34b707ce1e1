/*
 * Shows and hides a popup. InitPopup finds GlobalBase, sets inTransition and toggles the panel and
 * background tweens. ClosePopup toggles them back, then after 0.6 s clears inTransition and
 * deactivates the popup, using the GB set by InitPopup or the inspector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ubiquity;

public class iCloudPopup : MonoBehaviour
{
    public ToggleColliders toggleColliders;
    public TweenAlpha backgroundAlpha;
    public TweenPosition popupPanel;
    public ToggleColliders[] CommonObjectsToDisable;

    public GlobalBase GB;

    public void InitPopup()
    {
  
        GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();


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

    IEnumerator DelayedDisable()
    {
        yield return new WaitForSeconds(.6f);

        GB.inTransition = false;
        gameObject.SetActive(false);
    }
}
