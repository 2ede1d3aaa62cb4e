/*
 * Provides a map view toggle and a direction marker. Each frame it casts a ray from the captain's
 * boat toward this object, places Arrow at the hit point and turns it against the boat's heading.
 * An on-screen button swaps between the view camera chosen by FindCamera and the camera on this
 * object.
 */
using System;
using UnityEngine;
[Serializable]
public class Map : MonoBehaviour
{
	private gUIlast scriptGUIlast;
	private GameObject captainBoat;
	private Vector3 heading;
	private RaycastHit hit;
	public Texture btnTexture;
	public Texture btnTextureOff;
	public Transform Arrow;
	private int layerMask;
	private int btnWidth;
	private int btnOffset;
	public Map()
	{
		// int.MinValue sets only bit 31, so the raycast tests layer 31 alone.
		this.layerMask = int.MinValue;
		this.btnWidth = 120;
		this.btnOffset = 110;
	}
	public virtual void Start()
	{
		this.captainBoat = GameObject.FindWithTag("CaptainBoat");
		// Only a screen exactly 2048 pixels wide doubles the button: size 120 becomes 240 and
		// offset 110 becomes 220.
		if (Screen.width == 2048)
		{
			this.btnWidth *= 2;
			this.btnOffset *= 2;
		}
		this.scriptGUIlast = (gUIlast)this.captainBoat.GetComponent("gUIlast");
	}
	public virtual void Update()
	{
		this.heading = this.transform.position - this.captainBoat.transform.position;
		if (Physics.Raycast(this.captainBoat.transform.position, this.heading, out this.hit, float.PositiveInfinity, this.layerMask))
		{
			this.Arrow.position = this.hit.point;
			this.Arrow.transform.rotation = Quaternion.LookRotation(-this.captainBoat.transform.forward);
		}
	}
	public virtual void OnGUI()
	{
		GUI.backgroundColor = Color.clear;
		// The on button shows while the view camera is active and enabled. Otherwise the off
		// button shows only when this camera is on, and pressing it restores the view camera.
		if (this.FindCamera() && this.FindCamera().active && this.FindCamera().camera.enabled)
		{
			if (GUI.Button(new Rect(Screen.width - this.btnOffset, Screen.height - this.btnOffset, this.btnWidth, this.btnWidth), this.btnTexture))
			{
				this.FindCamera().camera.enabled = false;
				this.gameObject.camera.enabled = true;
			}
		}
		else if (this.gameObject.camera.enabled && GUI.Button(new Rect(Screen.width - this.btnOffset, Screen.height - this.btnOffset, this.btnWidth, this.btnWidth), this.btnTextureOff))
		{
			this.FindCamera().camera.enabled = true;
			this.gameObject.camera.enabled = false;
		}
	}
	public virtual GameObject FindCamera()
	{
		GameObject cameraObject = null;
		if (this.scriptGUIlast == null || gUIlast.cameraView == "3PV")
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
	public virtual void Main()
	{
	}
}
