/*
 * Tracks when the camera's trigger collider leaves objects on layers 10 or 14. Leaving one sets
 * the static flag aw and records the position in exitPos, and entering any trigger clears aw.
 * Start also resets aw and caches the character camera, the CameraFollow3PV and OrbitCameraMouse
 * components, and a zoom of one third of this camera's field of view.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraCollision : MonoBehaviour
{
	private Vector3 cameraPosition;

	private GameObject cameraCharacter;

	private Camera cameraCharacterCamera;

	private GameObject cameraTop;

	private Camera cameraTopCamera;

	private CameraFollow3PV scriptCameraFollow3PV;

	private OrbitCameraMouse scriptOrbitCameraMouse;

	private float maxDistance;

	private Vector3 exitPos;

	[NonSerialized]
	public static bool aw;

	[NonSerialized]
	public static bool move;

	private float cameraZoom;

	public cameraCollision()
	{
		maxDistance = 3;
		exitPos = new Vector3(0f, 0f, 0f);
	}

	public virtual void Start()
	{
		aw = false;
		cameraCharacter = GameObject.FindWithTag("timone_camera_character");
		cameraCharacterCamera = (Camera)cameraCharacter.GetComponent("Camera");
		scriptCameraFollow3PV = (CameraFollow3PV)GetComponent("CameraFollow3PV");
		scriptOrbitCameraMouse = (OrbitCameraMouse)GetComponent("OrbitCameraMouse");
		// A 60-degree field of view gives 20.
		cameraZoom = camera.fieldOfView / 3;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		aw = false;
	}

	public virtual void OnTriggerStay(Collider other)
	{
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == 10 || other.gameObject.layer == 14)
		{
			exitPos = transform.position;
			aw = true;
		}
	}

	public virtual void Main()
	{
	}
}
