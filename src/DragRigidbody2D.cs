/*
 * On a left click that lands on the "timone2d" GUI texture, attaches a kinematic helper body with
 * a SpringJoint2D to the wheel collider's Rigidbody2D. It then keeps moving the helper to the
 * cursor's world position until the button is released. Start caches the scene objects and picks
 * tags by camera view, and FindCamera picks the camera used for screen-to-world conversion.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class DragRigidbody2D : MonoBehaviour
{
	public float spring = 50.0f;
	public float damper = 5.0f;
	public float drag = 10.0f;
	public float angularDrag = 5.0f;
	public float distance;
	public bool attachToCenterOfMass = false;
	private SpringJoint2D springJoint;
	private bool  clocheDragging = false;
	private GameObject cloche;
	private GameObject mainBoat;
	private string boatSpeed;
	
	private gUIlast scriptGUI;
	
	private string timone_tag;
	private string cloche_tag;
	
	private GameObject timone2d;
	private GameObject timone2dcollider;
	
	
	public virtual void Start ()
	{
		timone2d = GameObject.FindWithTag ("timone2d");
		timone2dcollider = GameObject.FindWithTag ("timone2dcollider");
		
		mainBoat = GameObject.FindWithTag ("CaptainBoat");
		scriptGUI = (gUIlast)mainBoat.GetComponent ("gUIlast");
		
		// The static camera view decides which wheel and bell tags are used: "1PV" selects the
		// boat ones, and any other value selects the camera ones.
		if (gUIlast.cameraView == "1PV") {
			timone_tag = "timone_boat";
			cloche_tag = "boat_cloche";
		} else {
			timone_tag = "timone_camera";
			cloche_tag = "cloche_camera";
		}
		
		cloche = GameObject.FindWithTag (cloche_tag);
		if (cloche != null) {
			cloche.transform.localEulerAngles = new Vector3 (-70, 0, 0);
		}
	}
	
	
	public virtual void Update ()
	{
		// Only the frame the button goes down can start a drag; the coroutine then follows the
		// held button.
		if (!Input.GetMouseButtonDown (0)) return;  
		Camera cam = FindCamera ();
		
		//WHEEL
		if (timone2d.guiTexture.HitTest (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0))) {
			
			Debug.Log ("HIT!");
			
			// The dragger object is created on the first hit and reused on later clicks.
			if (!springJoint) {
				GameObject go = new GameObject ("Rigidbody2D Dragger");
				Rigidbody2D body = go.AddComponent ("Rigidbody2D") as Rigidbody2D;
				springJoint = go.AddComponent ("SpringJoint2D") as SpringJoint2D;
				body.isKinematic = true;
			}
			
			springJoint.transform.position = cam.ScreenToWorldPoint (Input.mousePosition);
			// A zero rest distance and zero damping ratio make the spring pull the wheel straight
			// toward the cursor point without damping.
			springJoint.distance = 0;
			springJoint.dampingRatio = 0;
			springJoint.connectedBody = timone2dcollider.rigidbody2D;
			
			StartCoroutine ("DragObject");
			
			
		}
	}
	
	
	public virtual IEnumerator DragObject ()
	{
		
		Debug.Log("Drag2D");
		// The wheel body's drag values are replaced while dragging. The originals are put back on
		// release, if the body is still connected.
		float oldDrag = springJoint.connectedBody.drag;
		float oldAngularDrag = springJoint.connectedBody.angularDrag;
		springJoint.connectedBody.drag = drag;
		springJoint.connectedBody.angularDrag = angularDrag;
		Camera mainCamera = FindCamera ();
        while (Input.GetMouseButton(0))
        {
            Vector3 mousePos = Input.mousePosition;
			springJoint.transform.position = mainCamera.ScreenToWorldPoint(mousePos);
			
            yield return null;
        }
        
		if (springJoint.connectedBody)
		{
			springJoint.connectedBody.drag = oldDrag;
			springJoint.connectedBody.angularDrag = oldAngularDrag;
			springJoint.connectedBody = null;
		}
	}
	
	
	
	public virtual Camera FindCamera ()
	{
		GameObject findCamera = null;
		// With no GUI script, or in "3PV" view, the character camera is preferred. "camera_boat"
		// is the fallback when that tag finds nothing.
		if (scriptGUI == null || gUIlast.cameraView == "3PV") {
			findCamera = GameObject.FindWithTag ("timone_camera_character");
		} else {
			findCamera = GameObject.FindWithTag ("camera_boat");
		}
		
		if (findCamera == null) {
			findCamera = GameObject.FindWithTag ("camera_boat");
		}
		return findCamera.camera;
	}

    public virtual void Main()
    {
    }
}
