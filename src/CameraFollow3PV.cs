/*
 * Third-person follow camera that acts only while the mouse orbit camera is idle and the target is
 * moving backwards. It damps its yaw toward the target's reversed heading and its distance toward
 * a speed-scaled value, then builds the wanted position. It tests that position with the shared
 * collider helper before moving there. Distance and height are static so other code can tune them,
 * and the last accepted position is shared through wantedPositionAux.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollow3PV : MonoBehaviour {
	public Transform target;
	[System.NonSerialized]
	public static float distance = 20;
	[System.NonSerialized]
	public static float height = 5f;
	public float heightDamping = 2f;
	public float lookAtHeight;
	public Rigidbody parentRigidbody;
	public float rotationSnapTime = 0.3f;
	public float distanceSnapTime;
	public float distanceMultiplier;
	private Vector3 lookAtVector;
	private float usedDistance;
	public float wantedRotationAngle;
	public float wantedHeight;
	public float currentRotationAngle;
	public float currentHeight;
	public Quaternion currentRotation;
	public Vector3 wantedPosition;
	[System.NonSerialized]
	public static Vector3 wantedPositionAux;
	private float yVelocity;
	private float zVelocity;
	private OrbitCameraMouse scriptOrbitCameraMouse;
	private GameObject cameraObjectCollider;
	private CameraObjectColliderHelper scriptCameraObjectColliderHelper;
	public CameraFollow3PV ()
	{
	}

	public virtual void  Start (){
		lookAtVector = new Vector3(0,lookAtHeight,0);
		scriptOrbitCameraMouse = ((OrbitCameraMouse)GetComponent("OrbitCameraMouse"));
		
		wantedHeight = target.position.y + height;
		
		cameraObjectCollider = GameObject.Find("CameraCharacterColliderHelper");
		scriptCameraObjectColliderHelper = ((CameraObjectColliderHelper) cameraObjectCollider.GetComponent("CameraObjectColliderHelper"));
		
	}

	public virtual void  LateUpdate (){
		
		////////////////////////////////////////////////////////////////////
		if(scriptOrbitCameraMouse !=null)
				{
				// The else below pairs with the inner velocity test, so while the orbit camera is
				// active this method changes nothing.
				if(!OrbitCameraMouse.orbitingCamera)
				//camera follow parameters
				if (target.InverseTransformDirection(parentRigidbody.rigidbody.velocity).z < -0.1f)//flying backwards
				{
					//when NOT looking around or free orbiting
					scriptOrbitCameraMouse.noSmoothOrbit = true;
					wantedHeight = target.position.y + height;
					currentHeight = transform.position.y;
					wantedRotationAngle = target.eulerAngles.y + 180;
					currentRotationAngle = transform.eulerAngles.y;
					currentRotationAngle = Mathf.SmoothDampAngle(currentRotationAngle,wantedRotationAngle, ref yVelocity, rotationSnapTime);
					currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping  * Time.deltaTime);
					wantedPosition = target.position;
					wantedPosition.y = OrbitCameraMouse.height;
					// Example: distance 20, speed 10 and distanceMultiplier 0.5 give a goal of 25,
					// which is approached smoothly over about distanceSnapTime.
					usedDistance = Mathf.SmoothDamp(usedDistance, distance + parentRigidbody.velocity.magnitude * distanceMultiplier, ref zVelocity, distanceSnapTime);
					wantedPosition += (Quaternion.Euler(0,currentRotationAngle,0) * new Vector3(0,0,(- usedDistance)));
					cameraObjectCollider.transform.position = wantedPosition;
					
					if(scriptOrbitCameraMouse.cameraObjectCollider2)
						scriptOrbitCameraMouse.cameraObjectCollider2.transform.position = wantedPosition;
					
					// The helper collider is moved first, so the camera takes the new position
					// only while the helper reports no contact with blocking layers; otherwise it
					// stays put but keeps looking at the target.
					if(!(CameraObjectColliderHelper.collisioned))
					{
					transform.position = wantedPosition;
					CameraFollow3PV.wantedPositionAux =wantedPosition;
					}
					
					transform.LookAt((target.position + lookAtVector));
				}
				else
				scriptOrbitCameraMouse.noSmoothOrbit = false;
				}
	}

	public virtual void  Main (){}
}
