/*
 * Runs a short camera move. startSequence disables the current view camera and enables this
 * object's camera. Update then pushes this camera forward along local Z while aiming it at lookAt,
 * until z reaches 22 and control returns to the saved camera.
 */
using System;
using UnityEngine;
[Serializable]
public class LookAtBoat : MonoBehaviour
{
	private GameObject mainBoat;
	public GameObject lookAt;
	private gUIlast scriptGUI;
	private bool boarding;
	private GameObject cameraCurrent;
	private Vector3 worldPosition;
	public LookAtBoat()
	{
	}
	public virtual void Start()
	{
		this.mainBoat = GameObject.FindWithTag("CaptainBoat");
		this.scriptGUI = (gUIlast)this.mainBoat.GetComponent("gUIlast");
	}
	public virtual void startSequence()
	{
		// The camera found here is stored so that Update can re-enable the same one when the move
		// ends.
		this.cameraCurrent = this.FindCamera();
		((Camera)this.cameraCurrent.GetComponent(typeof(Camera))).enabled = false;
		this.gameObject.active = true;
		((Camera)this.gameObject.GetComponent(typeof(Camera))).enabled = true;
		this.boarding = true;
	}
	public virtual GameObject FindCamera()
	{
		GameObject cameraObject = null;
		// The character camera is preferred in 3PV view or when gUIlast is absent; the boat camera
		// is the fallback when that tag finds nothing.
		if (this.scriptGUI == null || gUIlast.cameraView == "3PV")
		{
			cameraObject = GameObject.FindWithTag("timone_camera_character");
		}
		else
		{
			cameraObject = GameObject.FindWithTag("camera_boat");
		}
		if (cameraObject == null)
		{
			cameraObject = GameObject.FindWithTag("camera_boat");
		}
		return cameraObject;
	}
	public virtual void Update()
	{
		if (this.lookAt != null && this.boarding)
		{
			if (this.transform.localPosition.z >= 22f)
			{
				this.boarding = false;
				((Camera)this.gameObject.GetComponent(typeof(Camera))).enabled = false;
				((Camera)this.cameraCurrent.GetComponent(typeof(Camera))).enabled = true;
			}
			else
			{
				Vector3 localPosition = this.transform.localPosition;
				// Moves 6 units per second, so starting from z 0 the end at 22 is reached in about
				// 3.7 s.
				localPosition.z = this.transform.localPosition.z + 6f * Time.deltaTime;
				this.transform.localPosition = localPosition;
				Debug.Log("CAmera POSIKTN: " + this.transform.localPosition.z);
				this.worldPosition = this.lookAt.transform.position;
				this.transform.LookAt(this.worldPosition);
			}
		}
	}
	public virtual void Main()
	{
	}
}
