/*
 * Second trigger probe that mirrors the first helper. Start finds the CameraCharacter orbit script
 * and the CameraCharacterColliderHelper object by name. Update copies that helper's position while
 * the orbit camera is idle, and its triggers set or clear the static collisioned2 flag for the
 * same six layers.
 */
using UnityEngine;

[System.Serializable]
public class CameraObjectColliderHelper2 : MonoBehaviour {
	
	[System.NonSerialized]
	public static bool collisioned2;
	private GameObject cameraObjectCollider;
	private CameraObjectColliderHelper scriptCameraObjectColliderHelper;
	private OrbitCameraMouse scriptOrbitCameraMouse;
	
	
	public CameraObjectColliderHelper2 ()
	{
	}

	static CameraObjectColliderHelper2 ()
	{
	}

	public virtual void  Start (){
		scriptOrbitCameraMouse = (OrbitCameraMouse) GameObject.Find("CameraCharacter").GetComponent("OrbitCameraMouse");
		cameraObjectCollider = GameObject.Find("CameraCharacterColliderHelper");
		scriptCameraObjectColliderHelper = ((CameraObjectColliderHelper) cameraObjectCollider.GetComponent("CameraObjectColliderHelper"));
	}

	public virtual void  Update (){
		// While the orbit camera is active the probe is not moved here and stays wherever it was
		// last put.
		if(!OrbitCameraMouse.orbitingCamera)
		this.transform.position=cameraObjectCollider.transform.position;
	}

	public virtual void  OnTriggerEnter (Collider other){
		if((other.gameObject.layer == 10) || (other.gameObject.layer == 14) || (other.gameObject.layer == 26) ||
			(other.gameObject.layer == 21) || (other.gameObject.layer == 22) || (other.gameObject.layer == 23))
		{
		collisioned2=true;

		}
	}

	public virtual void  OnTriggerExit (Collider other){
		
		if((other.gameObject.layer == 10) || (other.gameObject.layer == 14) || (other.gameObject.layer == 26) ||
			(other.gameObject.layer == 21) || (other.gameObject.layer == 22) || (other.gameObject.layer == 23))
		{
		collisioned2=false;
		// Only exits from the listed layers are logged.
		Debug.Log("EXIT2:" + other.gameObject.name);
		}
	}

	public virtual void  Main (){}
}
