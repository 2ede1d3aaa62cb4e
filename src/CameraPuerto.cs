/*
 * Boarding cutscene camera: startSequence disables the current gameplay camera and enables this
 * one. Update then slides it forward along local z at 6 units per second while it faces lookAt.
 * Once local z reaches 22, control goes back to the saved camera.
 */
using UnityEngine;

[System.Serializable]
public class CameraPuerto : MonoBehaviour {
	private GameObject mainBoat;
	public GameObject lookAt;
	private gUIlast scriptGUI;
	
	private bool boarding = false;
	
	private GameObject cameraCurrent;
	private Vector3 worldPosition;
	
	public CameraPuerto ()
	{
	}

	//# Use this for initialization
	public virtual void  Start (){
		mainBoat = GameObject.FindWithTag("CaptainBoat");
		
		scriptGUI = (gUIlast) mainBoat.GetComponent("gUIlast");
	}

	public virtual void  startSequence (){
	
		cameraCurrent = FindCamera();
		((Camera)cameraCurrent.GetComponent(typeof(Camera))).enabled = false;
		gameObject.active = true;
		((Camera)gameObject.GetComponent(typeof(Camera))).enabled = true;
		boarding = true;
		
	}

	/// <summary>
	/// Picks the character camera when no GUI script was found or the view is 3PV, and the boat
	/// camera otherwise; if the tagged search finds nothing, it falls back to the boat camera.
	/// </summary>
	public virtual GameObject FindCamera (){
		GameObject camera = null;
		
		if(scriptGUI == null || gUIlast.cameraView == "3PV")
			camera = GameObject.FindWithTag("timone_camera_character");
		else
			camera = GameObject.FindWithTag("camera_boat");
		
		if(camera == null)
			camera = GameObject.FindWithTag("camera_boat");
		
		return camera;
	}

	//# Update is called once per frame
	public virtual void  Update (){
		if(lookAt != null && boarding)
		{
			// Example: starting at local z 4, the camera reaches 22 after about 3 seconds.
			if(transform.localPosition.z >= 22)
			{
				//revert to original camera
				boarding = false;
				((Camera)gameObject.GetComponent(typeof(Camera))).enabled = false;
				((Camera)cameraCurrent.GetComponent(typeof(Camera))).enabled = true;
				
			}
			else
		{
			float z = transform.localPosition.z + 6 * Time.deltaTime;
			Vector3 _tempPosition = transform.localPosition;
			_tempPosition.z = z;
			transform.localPosition = _tempPosition;
			
			Debug.Log("CAmera POSIKTN: " + transform.localPosition.z);
			
			worldPosition = lookAt.transform.position;
			
			transform.LookAt(worldPosition);
		}
		}
		
	}

	public virtual void  Main (){}
}
