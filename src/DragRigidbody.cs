/*
 * Turns left-button clicks on tagged controls into boat and cannon input. Update casts a ray from
 * the active camera, records which control was hit in one of several flags, and starts the
 * DragObject coroutine. DragObject presses a button at once. While the mouse is held, it slides
 * the speed cloche or the cannon cloche each frame, and it releases the button when the mouse goes
 * up. Results are written to static fields on gUIlast and CannonScript, not returned. Start must
 * run before the first click, because it sets scriptGUI and allChildren.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DragRigidbody : MonoBehaviour
{
	public float spring;

	public float damper;

	public float drag;

	public float angularDrag;

	public float distance;

	public bool attachToCenterOfMass;

	private SpringJoint springJoint;

	private bool clocheDragging;

	private GameObject cloche;

	private GameObject cameraButton2;

	private bool buttonAccelerometer;

	private bool buttonView;

	private bool clocheCannonDragging;

	private bool buttonCannon;

	private bool buttonFire;

	private Rigidbody clocheCannon;

	private GameObject mainBoat;

	private string boatSpeed;

	private gUIlast scriptGUI;

	private string timone_tag;

	private string cloche_tag;

	private bool isCannonInterface;

	private CannonScript scriptCannonScript;

	private GameObject[] allChildren;

	/// <summary>
	/// Only drag and angularDrag get non-zero defaults; the other tuning fields start at zero.
	/// </summary>
	public DragRigidbody()
	{
		drag = 10f;
		angularDrag = 5f;
	}

	/// <summary>
	/// Called from releaseButton when the cannon starts opening; deactiveCannonInterface undoes it.
	/// </summary>
	public virtual void activeCannonInterface()
	{
		isCannonInterface = true;
		foreach (GameObject child in allChildren)
		{
			child.SetActive(true);
		}
	}

	public virtual void deactiveCannonInterface()
	{
		isCannonInterface = false;
		foreach (GameObject child in allChildren)
		{
			child.SetActive(false);
		}
	}

	public virtual void Start()
	{
		// The list is cached here because GameObject.FindGameObjectsWithTag returns only active
		// objects, so once deactiveCannonInterface hides them a fresh search would find none.
		allChildren = GameObject.FindGameObjectsWithTag("cannon_interface");
		scriptCannonScript = (CannonScript)GetComponent("CannonScript");
		mainBoat = GameObject.FindWithTag("CaptainBoat");
		// scriptGUI must be set for FindCamera to pick the boat camera; while it is null,
		// FindCamera tries the character camera first.
		scriptGUI = (gUIlast)mainBoat.GetComponent("gUIlast");
		if (gUIlast.cameraView == "1PV")
		{
			timone_tag = "timone_boat";
			cloche_tag = "boat_cloche";
		}
		else
		{
			timone_tag = "timone_camera";
			cloche_tag = "cloche_camera";
		}
		// The speed cloche starts at local y -0.37, inside the Moderate band (-0.4 to -0.261) that
		// DragObject uses, although currentSpeed is not set here.
		cloche = GameObject.FindWithTag(cloche_tag);
		Vector3 localPosition = cloche.transform.localPosition;
		localPosition.y = -0.37f;
		cloche.transform.localPosition = localPosition;
	}

	public virtual void Update()
	{
		// Only the frame the left button goes down starts a drag; holding is tracked by
		// DragObject.
		if (!Input.GetMouseButtonDown(0))
		{
			return;
		}
		// Tags are chosen again on every click, so a view change made since Start, for example
		// through button_view, takes effect.
		if (gUIlast.cameraView == "3PV")
		{
			timone_tag = "timone_camera";
			cloche_tag = "cloche_camera";
		}
		else
		{
			timone_tag = "timone_boat";
			cloche_tag = "boat_cloche";
		}
		cloche = GameObject.FindWithTag(cloche_tag);
		Camera camera = FindCamera();
		RaycastHit raycastHit = default(RaycastHit);
		if (camera != null)
		{
			if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out raycastHit, 100f))
			{
				return;
			}
			// The hit needs a Rigidbody and one of the listed tags. A hit on timone_tag passes
			// this check but sets no flag below, as does button_fire while the cannon is not fully
			// open, so the coroutine then only waits for release.
			if (!raycastHit.rigidbody || (raycastHit.transform.tag != timone_tag && raycastHit.transform.tag != cloche_tag && raycastHit.transform.tag != "button_accelerometer" && raycastHit.transform.tag != "button_view" && raycastHit.transform.tag != "button_cannon" && raycastHit.transform.tag != "cloche_cannon" && raycastHit.transform.tag != "button_fire"))
			{
				return;
			}
			// Flags are cleared first so that one click drives at most one control.
			clocheDragging = false;
			buttonAccelerometer = false;
			buttonView = false;
			clocheCannonDragging = false;
			buttonCannon = false;
			buttonFire = false;
			if (raycastHit.transform.tag == cloche_tag)
			{
				clocheDragging = true;
			}
			else if (raycastHit.transform.tag == "button_accelerometer")
			{
				buttonAccelerometer = true;
			}
			else if (raycastHit.transform.tag == "button_view")
			{
				buttonView = true;
			}
			else if (raycastHit.transform.tag == "button_cannon")
			{
				buttonCannon = true;
			}
			else if (raycastHit.transform.tag == "cloche_cannon")
			{
				clocheCannonDragging = true;
				// The hit body is kept so that releaseButton can reset this cloche when the cannon
				// closes.
				clocheCannon = raycastHit.rigidbody;
			}
			else if (raycastHit.transform.tag == "button_fire" && CannonScript.cannonOpened && !CannonScript.cannonClosing)
			{
				buttonFire = true;
			}
		}
		// The hit distance is passed on so that DragObject projects the pointer ray to the depth
		// of the clicked object.
		StartCoroutine("DragObject", raycastHit.distance);
	}

	/// <summary>
	/// Runs from the click until the left button is released, pressing the chosen button before the
	/// loop and releasing it after.
	/// </summary>
	public virtual IEnumerator DragObject(float distance)
	{
		Camera mainCamera = FindCamera();
		if (buttonAccelerometer)
		{
			pressButton("button_accelerometer");
		}
		else if (buttonView)
		{
			pressButton("button_view");
		}
		else if (buttonCannon)
		{
			pressButton("button_cannon");
		}
		else if (buttonFire)
		{
			pressButton("button_fire");
		}
		while (Input.GetMouseButton(0))
		{
			// Each frame the ray is projected to the click depth and converted into the camera's
			// local space; only the y value is used.
			Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			// The speed cloche follows the pointer only while that y lies strictly between -0.455
			// and -0.261.
			if (clocheDragging && mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y < -0.261f && mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y > -0.455f)
			{
				Vector3 localPosition = cloche.transform.localPosition;
				localPosition.y = mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y;
				cloche.transform.localPosition = localPosition;
				if (mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y < -0.261f && mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y > -0.4f)
				{
					gUIlast.currentVelocity = "Moderate";
					// For y = -0.3 this gives -20 + 15 = -5; across the band, speed runs from
					// about -6.95 at -0.261 to 0 at -0.4.
					gUIlast.currentSpeed = -20 + -mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y * 50;
				}
				else if (mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y < -0.435f && mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y > -0.455f)
				{
					// Back leaves currentSpeed unchanged.
					gUIlast.currentVelocity = "Back";
				}
				else
				{
					// A y between -0.435 and -0.4 inclusive snaps the cloche to -0.415 and stops
					// the boat.
					Vector3 localPosition2 = cloche.transform.localPosition;
					localPosition2.y = -0.415f;
					cloche.transform.localPosition = localPosition2;
					gUIlast.currentVelocity = "Stop";
					gUIlast.currentSpeed = 0f;
				}
			}
			if (clocheCannonDragging && mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y - 0.04f / mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y < 0.285f && mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y - 0.04f / mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y > -0.007f)
			{
				Vector3 localPosition = clocheCannon.transform.localPosition;
				localPosition.y = mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y - 0.04f / mainCamera.transform.InverseTransformPoint(ray.GetPoint(distance)).y;
				clocheCannon.transform.localPosition = localPosition;
				// Maps cloche height to angle: y = -0.007 gives about 81.96, and y = 0.285 gives
				// about 0.
				CannonScript.cannonAngle = 80f - clocheCannon.transform.localPosition.y * 280.7f;
			}
			yield return null;
		}
		// Runs once after the loop and undoes the 0.01 offset that pressButton applied.
		if (buttonAccelerometer)
		{
			releaseButton("button_accelerometer");
		}
		else if (buttonView)
		{
			releaseButton("button_view");
		}
		else if (buttonCannon)
		{
			releaseButton("button_cannon");
		}
		else if (buttonFire)
		{
			releaseButton("button_fire");
		}
	}

	/// <summary>
	/// Moves every object with the tag by 0.01, forward on z for cannon and fire, down on y
	/// otherwise; releaseButton applies the opposite offset, so each press needs one release.
	/// </summary>
	public virtual void pressButton(string button)
	{
		foreach (GameObject buttonObject in GameObject.FindGameObjectsWithTag(button))
		{
			if (button == "button_cannon" || button == "button_fire")
			{
				Vector3 localPosition = buttonObject.transform.localPosition;
				localPosition.z += 0.01f;
				buttonObject.transform.localPosition = localPosition;
			}
			else
			{
				Vector3 localPosition = buttonObject.transform.localPosition;
				localPosition.y -= 0.01f;
				buttonObject.transform.localPosition = localPosition;
			}
		}
		if (button == "button_fire")
		{
			// Holding fire starts a fresh force count from 0; releaseButton clears the hold flag
			// again.
			CannonScript.buttonFireHold = true;
			CannonScript.buttonFireForce = 0;
		}
	}

	/// <summary>
	/// The view, accelerometer and cannon actions happen on release, not on press.
	/// </summary>
	public virtual void releaseButton(string button)
	{
		cameraButton2 = GameObject.FindWithTag("camera_button2");
		GameObject buttonControlA = GameObject.Find("button_control_A");
		GameObject buttonControlB = GameObject.Find("button_control_B");
		foreach (GameObject buttonObject in GameObject.FindGameObjectsWithTag(button))
		{
			if (button == "button_cannon" || button == "button_fire")
			{
				Vector3 localPosition2 = buttonObject.transform.localPosition;
				localPosition2.z -= 0.01f;
				buttonObject.transform.localPosition = localPosition2;
				continue;
			}
			Vector3 localPosition = buttonObject.transform.localPosition;
			localPosition.y += 0.01f;
			buttonObject.transform.localPosition = localPosition;
		}
		if (button == "button_view")
		{
			// Switches to the other view through gUIlast; the next click picks up the new tags.
			if (gUIlast.cameraView == "3PV")
			{
				scriptGUI.set1PView();
			}
			else
			{
				scriptGUI.set3PView();
			}
		}
		if (button == "button_accelerometer")
		{
			// Turning the accelerometer off shows the wheel renderers under the active camera and
			// control A. Turning it on hides them and shows control B. The wheel path differs
			// between the 1PV camera and the other camera.
			if (gUIlast.useAccelerometer)
			{
				if (gUIlast.cameraView == "1PV")
				{
					FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/centro TIMONE").renderer.enabled = true;
					FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/TIMONE").renderer.enabled = true;
				}
				else
				{
					FindCamera().transform.Find("timon_centrado/centro TIMONE").renderer.enabled = true;
					FindCamera().transform.Find("timon_centrado/TIMONE").renderer.enabled = true;
				}
				buttonControlB.renderer.enabled = false;
				buttonControlA.renderer.enabled = true;
				gUIlast.useAccelerometer = false;
			}
			else
			{
				if (gUIlast.cameraView == "1PV")
				{
					FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/centro TIMONE").renderer.enabled = false;
					FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/TIMONE").renderer.enabled = false;
				}
				else
				{
					FindCamera().transform.Find("timon_centrado/centro TIMONE").renderer.enabled = false;
					FindCamera().transform.Find("timon_centrado/TIMONE").renderer.enabled = false;
				}
				buttonControlB.renderer.enabled = true;
				buttonControlA.renderer.enabled = false;
				gUIlast.useAccelerometer = true;
			}
		}
		if (button == "button_cannon")
		{
			// Opening starts only from fully closed, and closing only from fully open; a press
			// during either transition does nothing.
			if (!CannonScript.cannonOpened && !CannonScript.cannonOpening)
			{
				CannonScript.cannonOpening = true;
				activeCannonInterface();
			}
			else if (CannonScript.cannonOpened && !CannonScript.cannonClosing)
			{
				CannonScript.cannonClosing = true;
				if (clocheCannon != null)
				{
					Vector3 localPosition = clocheCannon.transform.localPosition;
					// Closing puts the cannon cloche back at -0.007, the lower end of its drag
					// range.
					localPosition.y = -0.007f;
					clocheCannon.transform.localPosition = localPosition;
				}
				deactiveCannonInterface();
			}
		}
		if (button == "button_fire")
		{
			CannonScript.buttonFireHold = false;
		}
	}

	/// <summary>
	/// Uses camera_boat unless the view is 3PV or scriptGUI is null. If the character camera is not
	/// found, it falls back to camera_boat.
	/// </summary>
	public virtual Camera FindCamera()
	{
		GameObject cameraObject = (scriptGUI != null && gUIlast.cameraView != "3PV") ? GameObject.FindWithTag("camera_boat") : GameObject.FindWithTag("timone_camera_character");
		if (cameraObject == null)
		{
			cameraObject = GameObject.FindWithTag("camera_boat");
		}
		return cameraObject.camera;
	}

	public virtual void Main()
	{
	}
}
