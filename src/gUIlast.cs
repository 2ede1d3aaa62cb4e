/*
 * Drives a player boat and switches between a third-person view ("3PV", character camera with a
 * separate wheel and captain) and a first-person view ("1PV", boat camera). Each frame Update
 * applies steering from the accelerometer or hands it to the wheel script, then pushes the
 * rigidbody according to the static currentVelocity mode and realigns its horizontal velocity with
 * the hull's heading. set3PView and set1PView read the HUD, arrow and cloche state from the active
 * camera, toggle which objects are active, and write that state onto the newly active camera. The
 * static fields carry the view, speed mode and input mode so other scripts can share them.
 */
using System;
using UnityEngine;

[Serializable]
public class gUIlast : MonoBehaviour
{
	private bool isButtonPressedRight;

	private bool lastButtonPressedRight;

	private bool isButtonPressedLeft;

	private bool lastButtonPressedLeft;

	private bool isButtonPressedGo;

	private bool lastButtonPressedGo;

	private float oldTimoneRotation;

	private float timoneRotation;

	private float deltaTimoneRotation;

	[NonSerialized]
	public static bool useAccelerometer;

	[NonSerialized]
	public static string currentVelocity = "Stop";

	[NonSerialized]
	public static float currentSpeed;

	private GameObject timoneCamera;

	private GameObject timoneCameraCharacter;

	private GameObject cameraCharacter;

	private GameObject cameraBoat;

	private GameObject boatTimone;

	private GameObject boatCaptain;

	private OrbitCameraMouse scriptOrbitCameraMobile;

	private steeringWheelMouse scriptsteeringWheel;

	private steeringWheel2 scriptsteeringWheel2;

	private cameraCollision scriptCameraCollision;

	private CannonScript scriptCannonScript;

	private GameObject buttonA;

	private GameObject buttonB;

	[NonSerialized]
	public static string cameraView;

	private GameObject cloche_3pv;

	private GameObject cloche_1pv;

	private float clocheRotation;

	private GameObject timone_3pv;

	private GameObject timone_1pv;

	private Vector3 timoneVelocity;

	private Vector3 timoneRot;

	private bool firstCameraViewChange;

	private bool boatMotionToTimone;

	private Vector3 localangularvelocity;

	private Vector3 localangularvelocity2;

	private Vector3 localangularvelocity3;

	private Vector3 localvelocity;

	private GameObject captainBoat;

	private GameObject character;

	private GameObject captainPato;

	/// <summary>
	/// Next game time at which the character's "navigating" animation is checked; it advances by
	/// period on each check.
	/// </summary>
	private float nextActionTime;

	private float period = 15f;

	private int orientationCameraSign = 10;

	private float softStopping = 1f;

	public virtual void Start()
	{
		// The active flags below match backTo3PV, so the game starts in the same state that view
		// produces.
		cameraView = "3PV";
		boatCaptain = GameObject.FindWithTag("boat_captain");
		boatTimone = GameObject.FindWithTag("boat_timone");
		cameraBoat = GameObject.FindWithTag("camera_boat");
		cameraCharacter = GameObject.FindWithTag("timone_camera_character");
		captainPato = GameObject.FindWithTag("Pato");
		scriptsteeringWheel2 = (steeringWheel2)GetComponent("steeringWheel2");
		scriptCameraCollision = (cameraCollision)GetComponent("cameraCollision");
		scriptOrbitCameraMobile = (OrbitCameraMouse)GetComponent("OrbitCameraMouse");
		scriptCannonScript = (CannonScript)GetComponent("CannonScript");
		oldTimoneRotation = 0f;
		// The camera lookups above run first because FindWithTag only finds active objects, and
		// cameraBoat is about to be switched off.
		cameraBoat.active = false;
		cameraCharacter.active = true;
		boatTimone.active = true;
		boatCaptain.active = true;
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		GameObject cloche = GameObject.FindWithTag("cloche_camera");
		if (cloche != null)
		{
			Vector3 localPosition = cloche.transform.localPosition;
			localPosition.y = -0.415f;
			cloche.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Multiplies and divides by 1, so this rounds to the nearest whole number; for example 3.6
	/// gives 4.
	/// </summary>
	public virtual float roundToTwo(float num)
	{
		return Mathf.Round(num * 1f) / 1f;
	}

	public virtual float roundToTwo2(float num)
	{
		// Rounds to two decimals: 3.14159 becomes 314.159, rounds to 314, then becomes 3.14.
		// Mathf.Round sends an exact .5 to the even neighbour.
		return Mathf.Round(num * 100f) / 100f;
	}

	public virtual bool isTurning()
	{
		// Always returns false, so the turningInclination call and the turning-only blocks in
		// Update and FixedUpdate are not reached while this stays unchanged.
		return false;
	}

	public virtual void turningInclination()
	{
		Vector3 localAngularVelocity = captainBoat.rigidbody.transform.InverseTransformDirection(captainBoat.rigidbody.angularVelocity);
		float pitch = captainBoat.rigidbody.transform.localEulerAngles.x;
		// Euler angles come back in 0..360, so a small nose-down tilt reads as something like 355;
		// any value above 180 is flattened to 0 instead.
		if (pitch > 180f)
		{
			pitch = 0f;
		}
		// Roll is tied to the yaw rate: a local angular velocity of 0.5 on y gives a 3.5 degree
		// tilt. Yaw is kept as it is.
		captainBoat.rigidbody.transform.localEulerAngles = new Vector3(pitch, captainBoat.rigidbody.transform.localEulerAngles.y, 7f * localAngularVelocity.y % 360f);
	}

	public virtual void FixedUpdate()
	{
		if (cameraView == "3PV")
		{
			timoneCamera = GameObject.FindWithTag("timone_camera");
			timoneCameraCharacter = GameObject.FindWithTag("timone_camera_character");
			if (cameraView == "3PV" && timoneCameraCharacter != null)
			{
				localangularvelocity3 = captainBoat.rigidbody.transform.InverseTransformDirection(captainBoat.rigidbody.angularVelocity);
				if (isTurning())
				{
                    // Orbits the character camera around this boat's position about world up, at
                    // 40 times the yaw rate per second.
                    timoneCameraCharacter.transform.RotateAround(transform.position, new Vector3(0f, 1f, 0f), localangularvelocity3.y * Time.deltaTime * 40f);
				}
			}
		}
	}

	public virtual GameObject isBoatChildren(string tag)
	{
		// GetComponentsInChildren includes the root's own Transform, so captainPato itself can
		// match. The first match in traversal order is returned, or null if no object has the tag.
		Component[] componentsInChildren = captainPato.transform.GetComponentsInChildren(typeof(Transform));
		foreach (Component component in componentsInChildren)
		{
			if (component.tag == tag)
			{
				return component.gameObject;
			}
		}
		return null;
	}

	public virtual void Update()
	{
		character = isBoatChildren("character");
		if (character != null && Time.time > nextActionTime)
		{
			// nextActionTime starts at 0 and moves by only one period per frame. If Time.time is
			// 40 on the first frame, it becomes 15, 30 and then 45, so three frames in a row pass
			// the check before it catches up.
			nextActionTime += period;
			if (!character.animation.isPlaying)
			{
				character.animation.Play("navigating");
			}
		}
		if (cameraView == "3PV")
		{
			scriptsteeringWheel = (steeringWheelMouse)GameObject.Find("CameraCharacter").GetComponent("steeringWheelMouse");
		}
		else
		{
			scriptsteeringWheel = (steeringWheelMouse)GameObject.Find("CameraBoat-last").GetComponent("steeringWheelMouse");
		}
		scriptsteeringWheel = (steeringWheelMouse)GetComponent("steeringWheel");
		if (cameraView == "3PV")
		{
			timoneCamera = GameObject.FindWithTag("timone_camera");
			timoneCameraCharacter = GameObject.FindWithTag("timone_camera_character");
			if (cameraView == "3PV" && timoneCameraCharacter != null)
			{
				localangularvelocity2 = captainBoat.rigidbody.transform.InverseTransformDirection(captainBoat.rigidbody.angularVelocity);
				if (isTurning())
				{
					softStopping = 1f;
				}
			}
			if (useAccelerometer)
			{
				Debug.Log("ACCelerometer");
                // The two negations cancel, so the world angular velocity is the boat's local up
                // axis scaled by Input.acceleration.x. A tilt of 0.3 gives a 0.3 rad/s spin about
                // local y.
                rigidbody.angularVelocity = -1f * rigidbody.transform.TransformDirection(new Vector3(0f, -Input.acceleration.x, 0f));
				steeringWheelMouse.scriptEnabled = false;
			}
			else
			{
				steeringWheelMouse.scriptEnabled = true;
			}
		}
		else if (useAccelerometer)
		{
            rigidbody.angularVelocity = -1f * rigidbody.transform.TransformDirection(new Vector3(0f, -Input.acceleration.x, 0f));
			steeringWheelMouse.scriptEnabled = false;
		}
		else
		{
			steeringWheelMouse.scriptEnabled = true;
		}
		if (isButtonPressedRight != lastButtonPressedRight)
		{
		}
		// Each frame the current button state is stored so the next frame can compare against it.
		lastButtonPressedRight = isButtonPressedRight;
		if (isButtonPressedLeft != lastButtonPressedLeft)
		{
		}
		lastButtonPressedLeft = isButtonPressedLeft;
		if (isButtonPressedGo != lastButtonPressedGo)
		{
		}
		lastButtonPressedGo = isButtonPressedGo;
		if (isButtonPressedGo)
		{
			float speed = 20;
            // Pushes toward local -z at 20 units per second of frame time. The force acts at a
            // point 3 units below and 1 unit ahead of the origin in local space, since position
            // minus rotation*(0,3,-1) equals position plus rotation*(0,-3,1).
            rigidbody.AddForceAtPosition(transform.rotation * Vector3.back * speed * Time.deltaTime, transform.position - transform.rotation * new Vector3(0f, 3f, -1f));
		}
		else if (currentVelocity == "Stop")
		{
            rigidbody.isKinematic = false;
			localvelocity = transform.InverseTransformDirection(rigidbody.velocity);
			if (!rigidbody.isKinematic)
			{
				// Any motion along local +z is cancelled outright. Motion along -z keeps its value
				// here and is pushed back toward +z by a force of 30 units per second of frame
				// time.
				if (localvelocity.z >= 0f)
				{
					localvelocity.z = 0f;
                    rigidbody.velocity = transform.TransformDirection(localvelocity);
				}
				else
				{
					float speed = 30f;
                    rigidbody.AddForceAtPosition(transform.rotation * Vector3.forward * speed * Time.deltaTime, transform.position - transform.rotation * new Vector3(0f, 3f, -1f));
				}
			}
		}
		else if (currentVelocity != "Back" && transform.InverseTransformDirection(rigidbody.velocity).z > currentSpeed)
		{
			rigidbody.isKinematic = false;
			float speed = 20f;
            rigidbody.AddForceAtPosition(transform.rotation * Vector3.back * speed * Time.deltaTime, transform.position - transform.rotation * new Vector3(0f, 3f, -1f));
		}
		else if (currentVelocity == "Back")
		{
            // Reverse ignores physics: the body becomes kinematic and is moved at 2 units per
            // second along its yaw-only forward, so pitch and roll do not tilt the path.
            rigidbody.isKinematic = true;
            rigidbody.MovePosition(transform.position + Quaternion.Euler(0f, transform.eulerAngles.y, 0f) * Vector3.forward * 2f * Time.deltaTime);
		}
		else
		{
            rigidbody.isKinematic = false;
		}
        Vector3 velocity = rigidbody.velocity;
        // The horizontal speed has no sign. For example, a velocity of (3, y, 4) gives 5.
        float horizontalSpeed = new Vector2(velocity.x, rigidbody.velocity.z).magnitude;
		// Skipped in "Back" mode because the body is kinematic and moved directly. Otherwise x and
		// z are redirected along -forward at the same horizontal speed, which removes sideways
		// drift and leaves y unchanged. Motion along +forward is also turned to -forward at the
		// same speed.
		if (currentVelocity != "Back")
		{
			velocity = rigidbody.velocity;
			velocity.x = -transform.forward.x * horizontalSpeed;
			rigidbody.velocity = velocity;
			velocity = rigidbody.velocity;
			velocity.z = -transform.forward.z * horizontalSpeed;
			rigidbody.velocity = velocity;
		}
		if (isTurning())
		{
			turningInclination();
		}
	}

	public virtual void disableDirectionArrow()
	{
		GameObject arrowFollowDirection = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		// Hides only the renderer; the object and its scripts stay active.
		arrowFollowDirection.renderer.enabled = false;
	}

	public virtual GameObject FindCamera()
	{
		GameObject cameraObject = null;
		if (cameraView == "3PV")
		{
			// FindWithTag skips inactive objects, so this returns whichever camera is active for
			// the current view. It falls back to camera_boat if the character camera cannot be
			// found.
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

	public virtual void backTo3PV()
	{
		cameraBoat.active = false;
		cameraCharacter.active = true;
		boatTimone.active = true;
		boatCaptain.active = true;
		cameraView = "3PV";
	}

	public virtual void set3PView()
	{
		// If no camera is found, nothing switches, but the cannon ammo below is still refreshed.
		if (FindCamera() != null)
		{
			GameObject arrowObject = GameObject.Find("ARROW_FOLLOW_DIRECTION");
			// HUD and arrow state are read now, while FindCamera still returns the outgoing
			// camera. After the active flags change, FindCamera returns the incoming camera, and
			// the saved values are written to it.
			bool arrowEnabled = arrowObject.renderer.enabled;
			ArrowFollowDirection arrowFollowDirection = (ArrowFollowDirection)arrowObject.GetComponent("ArrowFollowDirection");
			arrowFollowDirection.getArrowDestination();
			GameObject lookAtAux = ArrowFollowDirection.lookAtAux;
			Material topMaterial = FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.material;
			bool topEnabled = FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.enabled;
			Material bottomMaterial = FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.material;
			bool bottomEnabled = FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.enabled;
			Vector3 navigationArrowAngles = FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").localEulerAngles;
			bool navigationArrowEnabled = FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").renderer.enabled;
			Vector3 clochePosition = default(Vector3);
			// The boat cloche must be read before cameraBoat is deactivated below, because an
			// inactive object can no longer be found by tag. If it is missing, the same -0.415
			// height used in Start is applied.
			cloche_1pv = GameObject.FindWithTag("boat_cloche");
            if (cloche_1pv != null)
                clochePosition = cloche_1pv.transform.localPosition;
            else
                clochePosition.y = -0.415f;
			cameraBoat.active = false;
			cameraCharacter.active = true;
			boatTimone.active = true;
			boatCaptain.active = true;
			cameraView = "3PV";
			cloche_3pv = GameObject.FindWithTag("cloche_camera");
			Vector3 localPosition = cloche_3pv.transform.localPosition;
			localPosition.y = clochePosition.y;
			cloche_3pv.transform.localPosition = localPosition;
			arrowObject = GameObject.Find("ARROW_FOLLOW_DIRECTION");
			arrowObject.renderer.enabled = arrowEnabled;
			arrowFollowDirection = (ArrowFollowDirection)arrowObject.GetComponent("ArrowFollowDirection");
			// lookAtAux is a static on ArrowFollowDirection, saved before the switch and put back
			// before the destination is recomputed.
			ArrowFollowDirection.lookAtAux = lookAtAux;
			arrowFollowDirection.updateArrowDestination();
			FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.material = topMaterial;
			FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.enabled = topEnabled;
			FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.material = bottomMaterial;
			FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.enabled = bottomEnabled;
			FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").localEulerAngles = navigationArrowAngles;
			FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").renderer.enabled = navigationArrowEnabled;
			buttonA = GameObject.Find("button_control_A");
			buttonB = GameObject.Find("button_control_B");
            // With tilt steering, the on-screen wheel is hidden and button B is shown; otherwise
            // the wheel and button A are shown. In this view the wheel lives under timon_centrado
            // directly on the camera.
            if (useAccelerometer)
            {
                FindCamera().transform.Find("timon_centrado/centro TIMONE").renderer.enabled = false;
                FindCamera().transform.Find("timon_centrado/TIMONE").renderer.enabled = false;
                buttonB.renderer.enabled = true;
                buttonA.renderer.enabled = false;
            }
            else
            {
                FindCamera().transform.Find("timon_centrado/centro TIMONE").renderer.enabled = true;
                FindCamera().transform.Find("timon_centrado/TIMONE").renderer.enabled = true;
                buttonB.renderer.enabled = false;
                buttonA.renderer.enabled = true;
            }
		}
		scriptCannonScript.updateCannonAmmo();
	}

	public virtual void set1PView()
	{
		GameObject arrowObject = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		bool arrowEnabled = arrowObject.renderer.enabled;
		ArrowFollowDirection arrowFollowDirection = (ArrowFollowDirection)arrowObject.GetComponent("ArrowFollowDirection");
		arrowFollowDirection.getArrowDestination();
		GameObject lookAtAux = ArrowFollowDirection.lookAtAux;
		Material topMaterial = FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.material;
		bool topEnabled = FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.enabled;
		Material bottomMaterial = FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.material;
		bool bottomEnabled = FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.enabled;
		Vector3 navigationArrowAngles = FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").localEulerAngles;
		bool navigationArrowEnabled = FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").renderer.enabled;
		cloche_3pv = GameObject.FindWithTag("cloche_camera");
		Vector3 clochePosition = cloche_3pv.transform.localPosition;
		// Clears the static move flag on cameraCollision before the character camera is switched
		// off.
		cameraCollision.move = false;
		cameraCharacter.active = false;
		boatTimone.active = false;
		boatCaptain.active = false;
		cameraBoat.active = true;
		cameraView = "1PV";
		cloche_1pv = GameObject.FindWithTag("boat_cloche");
		// Copies the 3PV cloche height onto the boat cloche so the bell keeps the same height
		// across views, mirroring set3PView.
		Vector3 localPosition = cloche_1pv.transform.localPosition;
		localPosition.y = clochePosition.y;
		cloche_1pv.transform.localPosition = localPosition;
		arrowObject = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		arrowObject.renderer.enabled = arrowEnabled;
		arrowFollowDirection = (ArrowFollowDirection)arrowObject.GetComponent("ArrowFollowDirection");
		ArrowFollowDirection.lookAtAux = lookAtAux;
		arrowFollowDirection.updateArrowDestination();
		FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.material = topMaterial;
		FindCamera().transform.Find("INTERFACE_Baked/navigation_top").renderer.enabled = topEnabled;
		FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.material = bottomMaterial;
		FindCamera().transform.Find("INTERFACE_Baked/navigation_bottom").renderer.enabled = bottomEnabled;
		FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").localEulerAngles = navigationArrowAngles;
		FindCamera().transform.Find("INTERFACE_Baked/navigation_arrow").renderer.enabled = navigationArrowEnabled;
		buttonA = GameObject.Find("button_control_A");
		buttonB = GameObject.Find("button_control_B");
		if (useAccelerometer)
		{
			// In the boat camera, the wheel graphics sit under INTERFACE_Baked, unlike the paths
			// used in set3PView.
			FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/centro TIMONE").renderer.enabled = false;
			FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/TIMONE").renderer.enabled = false;
			buttonB.renderer.enabled = true;
			buttonA.renderer.enabled = false;
		}
		else
		{
			FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/centro TIMONE").renderer.enabled = true;
			FindCamera().transform.Find("INTERFACE_Baked/timon_centrado/TIMONE").renderer.enabled = true;
			buttonB.renderer.enabled = false;
			buttonA.renderer.enabled = true;
		}
		scriptCannonScript.updateCannonAmmo();
	}

	public virtual void OnGUI()
	{
		// Refreshes the cached wheel and camera references for the current view on every GUI
		// event; in 1PV they point at the boat's wheel and camera.
		if (cameraView == "3PV")
		{
            timoneCamera = GameObject.FindWithTag("timone_camera");
            timoneCameraCharacter = GameObject.FindWithTag("timone_camera_character");
		}
		else
		{
            timoneCamera = GameObject.FindWithTag("timone_boat");
            timoneCameraCharacter = GameObject.FindWithTag("camera_boat");
		}
		if (cameraView == "3PV")
		{
            timoneCamera = GameObject.FindWithTag("timone_camera");
            timoneCameraCharacter = GameObject.FindWithTag("timone_camera_character");
		}
		else
		{
            timoneCamera = GameObject.FindWithTag("timone_boat");
            timoneCameraCharacter = GameObject.FindWithTag("camera_boat");
		}
	}

	public virtual void Main()
	{
	}
}
