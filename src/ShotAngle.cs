/*
 * Lets the player drag a UI handle to set an angle of 7–67 degrees. A press whose UI raycast hits
 * this object's collider starts the drag. Each held frame aims at the pointer's hit point relative
 * to root and eases root's rotation toward it, and value maps the angle to 0–1 for the label.
 */
using UnityEngine;

public class ShotAngle : MonoBehaviour
{
	public Camera UICamera;
	public LayerMask UILayer;
	public Transform root;
	Vector3 pos;
	bool dragging = false;
	Vector3 rayPoint;
	public UILabel angleValue;
	public float value = 0f;
	public float speed = 20f;

	private float targetAngle = 7f;
    private float angle = 7f;
	
	public void Reset(){
		angle = 7f;
		root.transform.eulerAngles = new Vector3(0f,0f,angle);
	}
    
    void Update ()
	{		
		// Example: an angle of 37 gives (37 − 7) / 60 = 0.50.
		value = (angle-7)/60;
		angleValue.text = value.ToString("0.00");
			
        if (Input.GetMouseButtonDown(0)) {
			pos = Input.mousePosition;		
			if(CheckForUI((Vector2)pos,gameObject.collider)){
				dragging = true;
			}
		}
			
		if (Input.GetMouseButtonUp(0)) {			
			dragging = false;
		}
		
		if (dragging && Input.GetMouseButton(0)) {
			GetAngle((Vector2)Input.mousePosition);
			
			targetAngle = Mathf.Clamp(targetAngle,7,67);
			angle = Mathf.Lerp(angle, targetAngle, Time.deltaTime*speed);
			root.transform.eulerAngles = new Vector3(0f,0f,angle);
		}		
	}
	
	bool CheckForUI(Vector2 pos, Collider c){
		Ray ray = UICamera.ScreenPointToRay(pos);
		RaycastHit hit;		
		if(Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, UILayer)){
			if(hit.collider == c){
				return true;
			}
			return false;
		}
		return false;
	}
	
	void GetAngle(Vector2 pos)
	{	
		Ray ray = UICamera.ScreenPointToRay(pos);
		RaycastHit hit;	
		
		if(Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, UILayer)){
			rayPoint = hit.point;		
			rayPoint.z = 0;		
			
			rayPoint -= root.position;
		
			// Points left of or below root are ignored, so the target keeps its last value and
			// stays in the 0–90 degree range before the clamp.
			if(rayPoint.y<0 || rayPoint.x<0) return;
		
			targetAngle = Vector3.Angle(new Vector3(1f,0f,0f), rayPoint);
		}		
	}
}
