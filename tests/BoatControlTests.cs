/*
 * Exercises the boat controllers end to end. Each test builds a scene, either level 1 through
 * Scene.Level1 or the smaller OldBoat scene for the older gUI controller, then feeds input through
 * Input and the SceneTest press helpers, advances Engine frames and asserts on rigid bodies,
 * transforms and renderers. Controller state is read and set through static fields such as
 * gUIlast.currentVelocity, gUIlast.cameraView and gUI.cameraView, so a test can change speed or
 * mode without going through the buttons. Expected speeds are traced from pushes of 0.008 and
 * brakes of 0.012 a frame, each push landing one physics step after it is made.
 */
using UnityEngine;
using Xunit;

public class BoatControlTests : SceneTest
{
	/// <summary>
	/// Distance between two vectors; asserting that it is 0 to some decimal places compares whole
	/// vectors in one assert.
	/// </summary>
	static float Gap(Vector3 a, Vector3 b) => (a - b).magnitude;

	/// <summary>The older controller's scene: the boat with gUI and TouchedRigidbody, the character camera with wheel
	/// and lever, the boat camera with the onboard wheel.</summary>
	static GameObject OldBoat(out GameObject boatCamera)
	{
		GameObject boat = Scene.Make("CaptainBoat", null, "CaptainBoat");
		boat.AddComponent<Rigidbody>();
		boat.AddComponent<gUI>();
		boat.AddComponent<TouchedRigidbody>();
		Scene.Shown("boat_captain", boat, "boat_captain");
		Scene.Shown("boat_timone", boat, "boat_timone");
		GameObject camera = Scene.Make("CameraCharacter", null, "timone_camera_character", new Vector3(0, 5, -20));
		camera.AddComponent<Camera>();
		// The wheel and lever sit one unit in front of the camera, at the x and y that later tests
		// pass to Down to grab them.
		Scene.Solid("TIMONE", camera, "timone_camera", new Vector3(0, -0.35f, 1));
		Scene.Solid("cloche", camera, "cloche_camera", new Vector3(0.5f, -0.37f, 1));
		boatCamera = Scene.Make("CameraBoat-last", null, "camera_boat", new Vector3(0, 5, -20));
		boatCamera.AddComponent<Camera>();
		Scene.Solid("TIMONE", boatCamera, "timone_boat", new Vector3(0, -0.35f, 1));
		Engine.Frame();
		return boat;
	}

	[Fact]
	public void GuiLastDrivesStopsReversesAndSteersByTilt()
	{
		Scene.Level1();
		GameObject boat = GameObject.FindWithTag("CaptainBoat");
		Rigidbody body = boat.rigidbody;
		GameObject captain = Scene.Make("captain", GameObject.FindWithTag("Pato"), "character");
		captain.AddComponent<Animation>().AddClip("navigating", 2);
		Engine.Frame();
		Assert.True(captain.animation.isPlaying);
		gUIlast.currentVelocity = "Moderate";
		gUIlast.currentSpeed = -5;
		// Moderate with currentSpeed -5 drives the body along -z; 100 frames apply 99 pushes, and
		// 99 × 0.008 = 0.792.
		Engine.Frames(100);
		// 20 * dt a frame at mass 1: 0.008 each; the last push waits for the next physics step.
		Assert.Equal(-0.792f, body.velocity.z, 3);
		gUIlast.useAccelerometer = true;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Engine.Frames(50);
		// With tilt steering on, the turn rate equals the tilt's x, 0.5, and the mouse wheel
		// script reports itself off.
		Assert.Equal(0.5f, body.angularVelocity.y, 3);
		Assert.False(steeringWheelMouse.scriptEnabled);
		// The velocity points exactly opposite the boat's forward after the turn.
		Assert.Equal(0, Gap(body.velocity / body.velocity.magnitude, -boat.transform.forward), 3);
		gUIlast.currentVelocity = "Stop";
		float speed = body.velocity.magnitude;
		Engine.Frames(10);
		// The pending push (0.008) less nine brakes of 30 * dt * dt (0.012).
		Assert.Equal(speed - 0.1f, body.velocity.magnitude, 3);
		gUIlast.currentVelocity = "Back";
		Engine.Frame();
		Vector3 from = boat.transform.position;
		Engine.Frames(50);
		// Back makes the body kinematic and moves the transform itself: 2 units over 50 frames,
		// 0.04 a frame, measured from the position after the first Back frame.
		Assert.True(body.isKinematic);
		Assert.Equal(0, Gap(from + 2 * boat.transform.forward, boat.transform.position), 3);
		// The navigating clip is off while backing and is playing again 549 frames later.
		Assert.False(captain.animation.isPlaying);
		Engine.Frames(549);
		Assert.True(captain.animation.isPlaying);
	}

	[Fact]
	public void ViewButtonSwapsCamerasAndCarriesTheHud()
	{
		Scene.Level1();
		// third is the character camera and first the onboard camera; the view button makes one of
		// them active at a time.
		GameObject third = GameObject.Find("CameraCharacter"), first = GameObject.Find("CameraBoat-last");
		Engine.Frame();
		GameObject island = Scene.Make("island"), arrow = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		((ArrowFollowDirection)arrow.GetComponent("ArrowFollowDirection")).lookAt = island;
		arrow.renderer.enabled = true;
		// The HUD is changed before the swap so the asserts can show each change carried over: the
		// arrow's target and visibility, the top panel's material and the lever's height.
		third.transform.Find("INTERFACE_Baked/navigation_top").renderer.material = Scene.Material("ICELAND");
		GameObject.FindWithTag("cloche_camera").transform.localPosition = new Vector3(0.5f, -0.3f, 1);
		gUIlast.useAccelerometer = true;
		// (-0.6, 0.3) is the view button; each press and release toggles between 1PV and 3PV.
		Down(-0.6f, 0.3f);
		Up();
		Assert.Equal("1PV", gUIlast.cameraView);
		Assert.False(third.active);
		arrow = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		// After the swap the arrow hangs two levels below the onboard camera.
		Assert.Same(first.transform, arrow.transform.parent.parent);
		Assert.True(arrow.renderer.enabled);
		Assert.Same(island, ((ArrowFollowDirection)arrow.GetComponent("ArrowFollowDirection")).lookAt);
		Assert.Equal("ICELAND", first.transform.Find("INTERFACE_Baked/navigation_top").renderer.material.name);
		// The onboard lever takes the character lever's y of -0.3.
		Assert.Equal(-0.3f, GameObject.FindWithTag("boat_cloche").transform.localPosition.y, 3);
		// With tilt steering on, the onboard wheel stays hidden and button_control_B is shown.
		Assert.False(first.transform.Find("INTERFACE_Baked/timon_centrado/TIMONE").renderer.enabled);
		Assert.True(GameObject.Find("button_control_B").renderer.enabled);
		Down(-0.6f, 0.3f);
		Up();
		Assert.Equal("3PV", gUIlast.cameraView);
		Assert.False(first.active);
		Assert.True(GameObject.Find("ARROW_FOLLOW_DIRECTION").renderer.enabled);
		// A third press goes back to 1PV, and backTo3PV then restores the character camera.
		Down(-0.6f, 0.3f);
		Up();
		((gUIlast)GameObject.FindWithTag("CaptainBoat").GetComponent("gUIlast")).backTo3PV();
		Assert.Equal("3PV", gUIlast.cameraView);
		Assert.True(third.active);
		Assert.False(first.active);
	}

	[Fact]
	public void OldGuiButtonsSpeedsAndWheelCoupling()
	{
		GameObject boat = OldBoat(out GameObject boatCamera);
		Rigidbody body = boat.rigidbody, wheel = boatCamera.transform.Find("TIMONE").rigidbody;
		// (60, 30) toggles tilt steering, as TouchedRigidbody turning off and on shows; (60, 738)
		// and (170, 738) choose 1PV and 3PV, and (50, 708) quits.
		Input.acceleration = new Vector3(0.3f, 0, 0);
		Click(60, 30);
		body.angularVelocity = new Vector3(0, 0.2f, 0);
		Click(60, 738);
		Assert.Equal("1PV", gUI.cameraView);
		Assert.True(boatCamera.active);
		// The onboard wheel spins at ten times the boat's turn rate: 0.2 gives 2, and once the
		// tilt of 0.3 sets the boat's rate, 3.
		Assert.Equal(2, wheel.angularVelocity.y, 3);
		Engine.Frames(2);
		Assert.Equal(3, wheel.angularVelocity.y, 3);
		Assert.Equal(0.3f, body.angularVelocity.y, 3);
		Assert.False(TouchedRigidbody.scriptEnabled);
		Click(60, 30);
		Engine.Frame();
		Assert.True(TouchedRigidbody.scriptEnabled);
		gUI.currentVelocity = "Moderate";
		// Starting just under 10 along the boat's -z, one push gives 9.995 + 0.008 = 10.003, which
		// is past Moderate's limit, so the later frames add nothing.
		body.velocity = boat.transform.TransformDirection(new Vector3(0, 0, -9.995f));
		Engine.Frames(3);
		// Pushes of 0.008 a frame stop past 10 (Moderate), go on to 15 (Fast); Stop brakes 0.012 a frame.
		Assert.Equal(10.003f, body.velocity.magnitude, 3);
		gUI.currentVelocity = "Fast";
		Engine.Frames(3);
		// Fast lands two pushes in three frames: 10.003 + 2 × 0.008 = 10.019.
		Assert.Equal(10.019f, body.velocity.magnitude, 3);
		gUI.currentVelocity = "Stop";
		Engine.Frames(3);
		// Stop first takes the pending Fast push and then two brakes: 10.019 + 0.008 − 2 × 0.012 =
		// 10.003.
		Assert.Equal(10.003f, body.velocity.magnitude, 3);
		Click(170, 738);
		Assert.Equal("3PV", gUI.cameraView);
		Assert.False(boatCamera.active);
		Click(50, 708);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TouchInterfaceButtonsAndLevers()
	{
		Level1();
		GameObject camera = GameObject.Find("CameraCharacter"), tilt = GameObject.FindWithTag("button_accelerometer"), cannon = GameObject.FindWithTag("button_cannon");
		Transform face = camera.transform.Find("interface_cannon");
		GameObject aim = face.Find("cannon lever/cloche_cannon").gameObject, fire = face.Find("button cannon fire group/button_fire").gameObject;
		// The fire button and aim lever stay hidden until the cannon is opened.
		Assert.False(fire.active || aim.active);
		Down(-0.6f, 0.1f);
		// While held, the tilt button sinks by 0.01; after release it is back at 0.1, tilt
		// steering is on and the wheel is hidden.
		Assert.Equal(0.09f, tilt.transform.localPosition.y, 3);
		Up();
		Assert.Equal(0.1f, tilt.transform.localPosition.y, 3);
		Assert.True(gUIlast.useAccelerometer);
		Assert.False(camera.transform.Find("timon_centrado/TIMONE").renderer.enabled);
		Transform lever = GameObject.FindWithTag("cloche_camera").transform;
		// The lever is grabbed at its rest height of -0.415 and dragged to -0.3, which sets it to
		// -0.2986, Moderate, with currentSpeed -5.07.
		Down(0.5f, -0.415f);
		Mouse(0.5f, -0.3f);
		Engine.Frame();
		Assert.Equal(-0.2986f, lever.localPosition.y, 3);
		Assert.Equal("Moderate", gUIlast.currentVelocity);
		Assert.Equal(-5.07f, gUIlast.currentSpeed, 2);
		Mouse(0.5f, -0.42f);
		Engine.Frame();
		// Dragging down to -0.42 leaves the lever at -0.415 and gives Stop; going further, to
		// -0.47, still changes the speed to Back.
		Assert.Equal(-0.415f, lever.localPosition.y, 3);
		Assert.Equal("Stop", gUIlast.currentVelocity);
		Mouse(0.5f, -0.47f);
		Engine.Frame();
		Assert.Equal("Back", gUIlast.currentVelocity);
		Up();
		Down(-0.6f, -0.1f);
		// (-0.6, -0.1) is the cannon button; while held it sinks to z 1.01.
		Assert.Equal(1.01f, cannon.transform.localPosition.z, 3);
		Up();
		// The release starts the opening: the fire button and aim lever show, and after 170 frames
		// the cannon is open.
		Assert.True(fire.active && aim.active);
		Assert.True(CannonScript.cannonOpening);
		Engine.Frames(170);
		Assert.True(CannonScript.cannonOpened);
		Down(0.6f, 0.2f);
		Mouse(0.6f, 0.25f);
		Engine.Frame();
		Up();
		// Dragging the aim lever up by 0.05 sets the cannon angle to 58.27.
		Assert.Equal(58.27f, CannonScript.cannonAngle, 2);
		Down(0.6f, -0.1f);
		// Holding fire sets buttonFireHold and sinks the fire button; the shot that follows the
		// release hides the first ammo counter.
		Assert.True(CannonScript.buttonFireHold);
		Assert.Equal(1.01f, fire.transform.localPosition.z, 3);
		Up();
		Engine.Frame();
		Assert.False(GameObject.Find("object count 1").renderer.enabled);
		Down(-0.6f, -0.1f);
		Up();
		// A second tap on the cannon button closes it: the controls hide, the open button returns
		// and the aim lever goes to y -0.007.
		Assert.True(CannonScript.cannonClosing);
		Assert.False(fire.active || aim.active);
		Assert.True(face.Find("button cannon open group/button cannon open").gameObject.active);
		Assert.Equal(-0.007f, aim.transform.localPosition.y, 3);
	}

	[Fact]
	public void BackupDraggerSetsLeverSpeedAndSpringsTheWheel()
	{
		Level1();
		GameObject scripts = GameObject.Find("MainGameScripts");
		// The default DragRigidbody is disabled so that only DragRigidBodyBKP reacts to the mouse.
		scripts.GetComponent<DragRigidbody>().enabled = false;
		scripts.AddComponent<DragRigidBodyBKP>();
		Engine.Frame();
		Transform lever = GameObject.FindWithTag("cloche_camera").transform;
		Down(0.5f, -0.415f);
		// The lever angle is mouse y * 0.7 - 75.
		foreach (var (y, angle, speed) in new[] { (200, 65f, "Moderate"), (100, 355f, "Slow"), (10, 292f, "Stop") })
		{
			// Traced: 200 × 0.7 − 75 = 65; 100 gives −5, read back as 355; 10 gives −68, read back
			// as 292.
			Input.mousePosition = new Vector3(800, y, 0);
			Engine.Frame();
			Assert.Equal(angle, lever.localEulerAngles.x, 2);
			Assert.Equal(speed, gUIlast.currentVelocity);
		}
		Up();
		Rigidbody wheel = GameObject.FindWithTag("timone_camera").rigidbody;
		// Grabbing the wheel at (0, -0.35) hooks the dragger's spring to the wheel's body and
		// raises its drag to 10 while held.
		Down(0, -0.35f);
		SpringJoint spring = GameObject.Find("Rigidbody dragger").GetComponent<SpringJoint>();
		Assert.Same(wheel, spring.connectedBody);
		// The spring holds the wheel at the grabbed point, given in the wheel's own space.
		Near(wheel.transform.InverseTransformPoint(spring.transform.position), spring.connectedAnchor);
		Assert.Equal(10, wheel.drag);
		Assert.Equal(50, spring.spring);
		Mouse(0.01f, -0.34f);
		Engine.Frame();
		// The dragger stays on the ray through the mouse point (x and y over z match it), 1.032
		// from the camera.
		Vector3 local = GameObject.Find("CameraCharacter").transform.InverseTransformPoint(spring.transform.position);
		Assert.Equal(0, Gap(new Vector3(0.01f, -0.34f, 1), local / local.z), 4);
		Assert.Equal(1.032f, local.magnitude, 3);
		Up();
		// The release unhooks the spring and leaves the wheel with drag 0 and angularDrag 0.05.
		Assert.Null(spring.connectedBody);
		Assert.Equal(0, wheel.drag);
		Assert.Equal(0.05f, wheel.angularDrag);
	}

	[Fact]
	public void TwoDimensionWheelDraggerFollowsTheMouse()
	{
		Scene.Level1();
		// The dragger is put at the mouse at depth 0: that follows the mouse on an orthographic camera only.
		GameObject.Find("CameraCharacter").camera.isOrthoGraphic = true;
		// The GUI texture covers 200 by 200 pixels from the corner, so Press(100, 100) lands
		// inside it.
		Scene.Make("timone2d", null, "timone2d").AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 200, 200);
		Rigidbody2D wheel = Scene.Make("timone2d collider", null, "timone2dcollider").AddComponent<Rigidbody2D>();
		wheel.drag = 1;
		GameObject.Find("MainGameScripts").AddComponent<DragRigidbody2D>();
		Engine.Frame();
		Press(100, 100);
		Engine.Frame();
		SpringJoint2D spring = GameObject.Find("Rigidbody2D Dragger").GetComponent<SpringJoint2D>();
		Assert.Same(wheel, spring.connectedBody);
		// While held, the wheel's drag is 10; on release its earlier value of 1 comes back.
		Assert.Equal(10, wheel.drag);
		Input.mousePosition = new Vector3(612, 484, 0);
		Engine.Frame();
		// At 76.8 pixels a unit: (612 − 512) / 76.8 = 1.3021 and 5 + (484 − 384) / 76.8 = 6.3021,
		// with z at the camera's -20.
		Assert.Equal(0, Gap(new Vector3(1.3021f, 6.3021f, -20), spring.transform.position), 3);
		Up();
		Assert.Null(spring.connectedBody);
		Assert.Equal(1, wheel.drag);
	}

	[Fact]
	public void TouchDragTurnsLeverAndWheelUntilTiltModeStopsIt()
	{
		OldBoat(out _);
		Transform lever = GameObject.FindWithTag("cloche_camera").transform, wheel = GameObject.FindWithTag("timone_camera").transform;
		// Grabbing the lever and moving the mouse to y 100 turns it to 5 degrees about x.
		Down(0.5f, -0.37f);
		Input.mousePosition = new Vector3(700, 100, 0);
		Engine.Frame();
		Up();
		Assert.Equal(5, lever.localEulerAngles.x, 3);
		Down(0, -0.35f);
		Input.mousePosition = new Vector3(300, 100, 0);
		Engine.Frame();
		Up();
		// A drag to x 300 leaves the wheel at (90, 180, 0).
		Assert.Equal(0, Gap(new Vector3(90, 180, 0), wheel.localEulerAngles), 1);
		// Tilt steering is switched on and the view goes to 1PV and back to 3PV; afterwards
		// TouchedRigidbody is off and a further drag leaves the wheel where it was.
		Click(60, 30);
		Click(60, 738);
		Engine.Frame();
		Click(170, 738);
		Assert.False(TouchedRigidbody.scriptEnabled);
		Down(0, -0.35f);
		Input.mousePosition = new Vector3(100, 100, 0);
		Engine.Frame();
		Assert.Equal(0, Gap(new Vector3(90, 180, 0), wheel.localEulerAngles), 1);
	}

	[Fact]
	public void ClickedObjectFollowsTheMouseVertically()
	{
		// The object follows the ray's origin, which moves with the mouse on an orthographic camera.
		GameObject camera = Scene.Make("camera", null, "Untagged", new Vector3(0, 5, -20));
		camera.AddComponent<Camera>().isOrthoGraphic = true;
		camera.AddComponent<DragClocheOk>();
		// The cloche sits at (1, 4, 0), one unit right of and one unit below the view's centre at
		// (0, 5).
		GameObject cloche = Scene.Solid("cloche", null, "Untagged", new Vector3(1, 4, 0), 1);
		Engine.Frame();
		// Orthographic size 5 at 4:3: 76.8 pixels a unit.
		Press(512 + 76.8f, 384 - 76.8f);
		Engine.Frame();
		// The mouse moves 100 pixels right and one unit up, yet the cloche only rises to y 5: the
		// horizontal move is not followed.
		Input.mousePosition += new Vector3(100, 76.8f, 0);
		Engine.Frame();
		Assert.Equal(0, Gap(new Vector3(1, 5, 0), cloche.transform.position), 3);
		Up();
		// After the release, moving the mouse leaves the cloche in place.
		Input.mousePosition += new Vector3(0, 76.8f, 0);
		Engine.Frame();
		Assert.Equal(0, Gap(new Vector3(1, 5, 0), cloche.transform.position), 3);
	}
}
