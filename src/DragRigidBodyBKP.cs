using UnityEngine;
using System.Collections;
 
/// <summary>
/// On a click it grabs either the wheel, which is turned by a spring joint, or the throttle lever,
/// which is set from the mouse height.
/// </summary>
public class DragRigidBodyBKP : MonoBehaviour
{
 
	public float spring = 50.0f;
	public float damper = 5.0f;
	public float drag = 10.0f;
	public float angularDrag = 5.0f;
	public float distance;
	public bool attachToCenterOfMass = false;
	
	private SpringJoint springJoint;
	
	bool clocheDragging = false;
	
	GameObject cloche;
	
	GameObject mainBoat;
	string boatSpeed;
	gUIlast scriptGUI;
	
	string timone_tag;
	string cloche_tag;
 
 public void Start()
	{
		mainBoat = GameObject.FindWithTag("CaptainBoat");
		scriptGUI = (gUIlast)mainBoat.GetComponent("gUIlast");
		
		if(gUIlast.cameraView == "1PV")
		{
			timone_tag = "timone_boat";
			cloche_tag = "boat_cloche";
		}else{
			timone_tag = "timone_camera";
			cloche_tag = "cloche_camera";
		}
			
		cloche = GameObject.FindWithTag(cloche_tag);
		
	}
	
	public void Update()
	{
		//Make sure the user pressed the mouse down
		if (!Input.GetMouseButtonDown (0)) 
		{
			return;
		}
		
		
		
		// Tags are chosen again on every click because the camera view can change between clicks.
		if(gUIlast.cameraView == "3PV" )
		{
			timone_tag = "timone_camera";
			cloche_tag = "cloche_camera";
			
		}else{
			timone_tag = "timone_boat";
			cloche_tag = "boat_cloche";
		}
		
		cloche = GameObject.FindWithTag(cloche_tag);
		
		var mainCamera = FindCamera();
 
		
		if (mainCamera != null) {
			//We need to actually hit an object
			RaycastHit hit;
			if (!Physics.Raycast (mainCamera.ScreenPointToRay (Input.mousePosition), out hit, 100)) 
			{
				return;
			}
			//We need to hit a rigidbody that is not kinematic
			if (!hit.rigidbody || hit.rigidbody.isKinematic || (hit.transform.tag != timone_tag && hit.transform.tag != cloche_tag)) 
			{
				return;
			}
			if(hit.transform.tag == cloche_tag)
			{
				clocheDragging = true;
			} else{
				clocheDragging = false;
				// Clears any spin so the spring starts from rest.
				hit.rigidbody.angularVelocity = new Vector3(0, 0, 0);
				if (!springJoint)
				{
					// A single kinematic dragger body is created on demand and reused for later
					// grabs.
					var go = new GameObject("Rigidbody dragger");
					Rigidbody body = go.AddComponent("Rigidbody") as Rigidbody;
					springJoint = (SpringJoint)go.AddComponent("SpringJoint");
					body.isKinematic = true;
				}
	 
				springJoint.transform.position = hit.point;
				if (attachToCenterOfMass)
				{
					var anchor = transform.TransformDirection(hit.rigidbody.centerOfMass) + hit.rigidbody.transform.position;
					anchor = springJoint.transform.InverseTransformPoint(anchor);
					springJoint.anchor = anchor;
				}
				else
				{
					springJoint.anchor = Vector3.zero;
				}
				
				springJoint.spring = spring;
				springJoint.damper = damper;
				springJoint.maxDistance = distance;
				springJoint.connectedBody = hit.rigidbody;
				Vector3 localPt = hit.rigidbody.transform.InverseTransformPoint(hit.point);
				springJoint.connectedAnchor = localPt;
			}
			// Passes the hit distance so the dragger follows the mouse ray at that same depth.
			StartCoroutine("DragObject2", hit.distance);
		}
	}
	public IEnumerator DragObject2(float distance)
	{
		float oldDrag = 0f;
		float oldAngularDrag = 0f;
		Camera mainCamera = null;
		// Raises the wheel's drag only for the drag and restores the saved values after release.
		if(!clocheDragging)
		{
			oldDrag = springJoint.connectedBody.drag;
			oldAngularDrag = springJoint.connectedBody.angularDrag;
			springJoint.connectedBody.drag = drag;
			springJoint.connectedBody.angularDrag = angularDrag;
			 mainCamera = FindCamera();
		}
		while (Input.GetMouseButton (0)) {
			if(clocheDragging)
			{
				// Maps mouse height to lever angle. y = 100 gives -5, inside the Slow band from
				// -40 to 30; the result is clamped to the range -70 to 78.
				float clocheRotation = Input.mousePosition.y*0.7f-75;
				
				if(clocheRotation > 78)
					clocheRotation = 78;
				
				if(clocheRotation < -70)
					clocheRotation = -70;
				
				cloche.transform.localEulerAngles = new Vector3(clocheRotation, 0,0);
			
				if(clocheRotation <= -40)
					boatSpeed = "Stop";
					
				if(clocheRotation > -40 && clocheRotation <= 30)
					boatSpeed = "Slow";
					
				if(clocheRotation > 30)
					boatSpeed = "Moderate";
				
				gUIlast.currentVelocity = boatSpeed;
			} else{
				RaycastHit hit;
				// The drag stops as soon as the mouse ray hits nothing.
				if (!Physics.Raycast (mainCamera.ScreenPointToRay (Input.mousePosition), out hit, 100)) {
					break;
				}
				var ray = mainCamera.ScreenPointToRay (Input.mousePosition);
				springJoint.transform.position = ray.GetPoint (distance);
			}
			yield return null;
		}
		if(!clocheDragging)
			if (springJoint.connectedBody) {
				springJoint.connectedBody.drag = oldDrag;
				springJoint.connectedBody.angularDrag = oldAngularDrag;
				springJoint.connectedBody = null;
			}
	}
	/// <summary>
	/// Without a GUI script, or in the 3PV view, the captain camera is used; boat view falls back
	/// to camera_boat.
	/// </summary>
	public Camera FindCamera ()
		{
			GameObject gCamera = null;
			
			//Si el timÛn es el tag equivalente al la PV de la cabina ( El timÛn est· dentro de la cabina)
			if(scriptGUI == null || gUIlast.cameraView == "3PV")
			{    //Cogemos la posiciÛn de la camara de la cabina.
					gCamera = GameObject.FindWithTag ("timone_camera_character");
			} else //En caso contrario, esta en la primera persona, asi que deberÌamos coger la p.v desde dentro del bote 
			{    
				gCamera = GameObject.FindWithTag ("camera_boat"); //Como el origen de la p.v esta al lado del timÛn, cogemos el gameObject asociado
			}
			
			if(gCamera == null)
				gCamera = GameObject.FindWithTag ("camera_boat");
			
			//Y luego se le aplica la camara
			return gCamera.camera;
		}
}
