/*
 * Short orbit shot: activeCamera swaps from camera3PV to this object's camera and schedules
 * deactiveCamera after 9 seconds. Meanwhile Update circles rotateAround at 10 degrees per second
 * while facing it.
 */
using UnityEngine;

[System.Serializable]
public class CameraPlantsSkull : MonoBehaviour {
	public GameObject rotateAround;
	public bool isActive = false;
	public GameObject camera3PV;
	
	
	public CameraPlantsSkull ()
	{
	}

	public virtual void  Start (){}

	public virtual void  Update (){
		if(isActive)
		{
			transform.LookAt(rotateAround.transform);
			transform.RotateAround (rotateAround.transform.position, Vector3.up, -10 * Time.deltaTime);
		}
	}

	public virtual void  activeCamera (){
		isActive = true;
		// Each call queues its own deactivation, even if one is already pending.
		Invoke("deactiveCamera", 9);
		camera3PV.camera.enabled = false;
		gameObject.camera.enabled = true;
	}

	public virtual void  deactiveCamera (){
		isActive = false;
		gameObject.camera.enabled = false;
		camera3PV.camera.enabled = true;
	}

	public virtual void  Main (){}
}
