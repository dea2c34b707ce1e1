using UnityEngine;
using System.Collections;

/// <summary>
/// Resize collider.
/// 
/// This keeps the collider of the buttons to a good size. This is so buttons are as accurate as possible to the pixel.
/// 
/// </summary>
/// 
[ExecuteInEditMode]
public class ResizeCollider : MonoBehaviour {
	
	private BoxCollider c;
	public int xOffset;
	public int yOffset;
	public int xPadding;
	public int yPadding;
	
	public bool updateThis;
	public UIWidget w;
	
	IEnumerator Start() {
		
		// The wait lets NGUI size the collider first; padding and offset are then added once to
		// that size.
		yield return new WaitForSeconds(0.5f);
		
		c = gameObject.GetComponent<BoxCollider>();
		c.size = new Vector3(c.size.x + xPadding, c.size.y + yPadding, 0 );
		c.center = new Vector3(c.center.x + xOffset, c.center.y + yOffset, 0);
	}
	
	void Update () {
		if(updateThis) {
			
			// Half the size less pivot offset times size gives the widget's centre from its pivot,
			// used to centre the collider.
			float x	= (0.5f - w.pivotOffset.x) * w.width;
			float y = (0.5f - w.pivotOffset.y) * w.height;
			
			c = gameObject.GetComponent<BoxCollider>();
			c.size = new Vector3(w.width + xPadding, w.height + yPadding, 0 );
			Debug.Log(w.pivotOffset + "   " + w.pivot + "    " + x + "," + y);
			c.center = new Vector3(xOffset + (x), yOffset + (y), 0);
			// Cleared so the resize runs once per request.
			updateThis = false;
		}
	}
	
}
