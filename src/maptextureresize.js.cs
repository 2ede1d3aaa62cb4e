/*
 * At startup, picks this object's GUI texture by the aspect ratio of the camera FindCamera
 * returns. That is the character camera in 3PV view or without gUIlast, and otherwise the boat
 * camera, which is also the fallback.
 */
using System;
using UnityEngine;

[Serializable]
public class mapTextureResize : MonoBehaviour
{
	private gUIlast scriptGUIlast;

	private GameObject captainBoat;

	public Texture Texture16_9;

	public Texture Texture16_10;

	public Texture Texture3_2;

	public mapTextureResize()
	{
	}

	public virtual void Start()
	{
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		scriptGUIlast = (gUIlast)captainBoat.GetComponent("gUIlast");
		// At 1.7 and up it uses 16:9, from 1.6 it uses 16:10, from 1.5 it uses 3:2, and below that
		// the texture is left unchanged; 1280x800 (1.6) picks 16:10.
		if (FindCamera().camera.aspect < 1.7f)
		{
			if (FindCamera().camera.aspect < 1.6f)
			{
				if (FindCamera().camera.aspect < 1.5f)
				{
					Debug.Log("4:3");
				}
				else
				{
					Debug.Log("3:2");
					gameObject.guiTexture.texture = Texture3_2;
				}
			}
			else
			{
				Debug.Log("16:10");
				gameObject.guiTexture.texture = Texture16_10;
			}
		}
		else
		{
			Debug.Log("16:9");
			gameObject.guiTexture.texture = Texture16_9;
		}
	}

	public virtual void Update()
	{
	}

	public virtual GameObject FindCamera()
	{
		GameObject cameraObject = null;
		cameraObject = ((scriptGUIlast == null || gUIlast.cameraView == "3PV") ? GameObject.FindWithTag("timone_camera_character") : GameObject.FindWithTag("camera_boat"));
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
