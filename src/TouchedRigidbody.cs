/*
 * On a left mouse press, casts a ray up to 100 units from the character camera, or from the boat
 * camera if that is absent. If the ray hits a non-kinematic rigidbody tagged as wheel or lever, a
 * coroutine turns that object from the mouse position each frame while the button stays down. The
 * static scriptEnabled flag lets other scripts switch this input off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TouchedRigidbody : MonoBehaviour {

	public static bool scriptEnabled = true;
	
	private bool timoneDragging;
	private bool clocheDragging;
	private GameObject cloche;
	private GameObject timone;

	void Start (){
		cloche	=	GameObject.FindWithTag("cloche_camera");
		timone	=	GameObject.FindWithTag("timone_camera");
	}
	
	void Update (){
		if (!scriptEnabled)
			return;
		
		if (Input.GetMouseButtonDown(0) == false ) return;
		
		Camera camera		=	FindCamera ();
		RaycastHit hit;
		
		if (Physics.Raycast (camera.ScreenPointToRay(Input.mousePosition), out hit, 100)){
			if (hit.rigidbody && !hit.rigidbody.isKinematic && (hit.transform.tag == "timone_camera" || hit.transform.tag == "cloche_camera")){
					
					// The hit tag is one of only two, so exactly one flag ends up true.
					if (hit.transform.tag == "cloche_camera" )timoneDragging	=	false;
					else														timoneDragging	=	true;
					if (hit.transform.tag == "timone_camera" )clocheDragging	=	false;
					else														clocheDragging	=	true;
					
					StartCoroutine("DragObject");		
			}
		}
	}

	IEnumerator DragObject () {
						
		while (Input.GetMouseButton(0)){
			
			Debug.Log("mouse point dragging:" + Input.mousePosition.x + "," + Input.mousePosition.y);
			
			// At mouse y = 100 the lever pitch is 100 * 0.6 - 55 = 5 degrees, and at x = 150 the
			// wheel yaw is 90 degrees.
			if (clocheDragging)	cloche.transform.localEulerAngles	=	new Vector3((Input.mousePosition.y)*0.6f-55,0,0);
			if (timoneDragging)	timone.transform.localEulerAngles	=	new Vector3(90,(Input.mousePosition.x)*0.6f,0);

			yield return null;
		}
	}
	
	Camera FindCamera () {
		GameObject gCamera = GameObject.FindWithTag("timone_camera_character");
		if (gCamera == null) gCamera = GameObject.FindWithTag("camera_boat");
		return gCamera.camera;
	}
}
