/*
 * Turns this object every frame to face the active view camera. That is the character camera in
 * 3PV view or without gUIlast; otherwise, or when the character camera is missing, it is the boat
 * camera.
 */
using System;
using UnityEngine;
[Serializable]
public class LookAtCamera : MonoBehaviour
{
	private GameObject mainBoat;
	private gUIlast scriptGUI;
	public LookAtCamera()
	{
	}
	public virtual void Start()
	{
		this.mainBoat = GameObject.FindWithTag("CaptainBoat");
		this.scriptGUI = (gUIlast)this.mainBoat.GetComponent("gUIlast");
	}
	public virtual Camera FindCamera()
	{
		GameObject cameraObject = null;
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
		// Returns null when neither tag exists, and Update then skips turning.
		return (cameraObject == null) ? null : cameraObject.camera;
	}
	public virtual void Update()
	{
		if (this.FindCamera() != null)
		{
			this.transform.LookAt(this.FindCamera().transform.position, Vector3.up);
		}
	}
	public virtual void Main()
	{
	}
}
