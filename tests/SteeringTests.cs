using System.Reflection;
using UnityEngine;
using Xunit;

public class SteeringTests : SceneTest
{
	[Fact]
	public void MouseWheelTurnsBoatAndSpringsBack()
	{
		Level1();
		Rigidbody body = Boat.rigidbody;
		Boat.GetComponent<gUIlast>().set1PView();
		Engine.Frame();
		Transform wheel = GameObject.FindWithTag("timone_camera2").transform;
		Press(512, 100);
		Engine.Frame();
		Input.mousePosition = new Vector3(612, 100, 0);
		Engine.Frames(2);
		Assert.Equal(315, wheel.localEulerAngles.z, 2);
		Assert.Equal(0.1125f, body.angularVelocity.y, 3);
		Input.SetMouseButton(0, false);
		Engine.Frames(3);
		Assert.Equal(319, wheel.localEulerAngles.z, 2);
	}

	/// <summary>One finger at the screen point in the given phase, for a frame.</summary>
	static void Touch(float x, float y, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Engine.Frame();
	}

	/// <summary>A touch on the wheel at the screen bottom, a drag of 45 degrees to the right, a release.</summary>
	static void DragWheel()
	{
		Touch(512, 100, TouchPhase.Began);
		Touch(612, 100, TouchPhase.Moved);
		Touch(612, 100, TouchPhase.Ended);
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TouchWheelTurnsBoatClampedAndSpringsBack()
	{
		Level1();
		GameObject camera = GameObject.Find("CameraCharacter"), boat = GameObject.FindWithTag("CaptainBoat");
		camera.GetComponent<steeringWheelMouse>().enabled = false;
		steeringWheel wheel = camera.AddComponent<steeringWheel>();
		wheel.maximumAngle = 30;
		DragWheel();
		Assert.Equal(330, GameObject.FindWithTag("timone_camera").transform.localEulerAngles.z, 2);
		Assert.Equal(0.225f, boat.rigidbody.angularVelocity.y, 3);
		Engine.Frames(3);
		Assert.Equal(-18, wheel.GetAngle(), 3);
		steeringWheel.scriptEnabled = false;
		Engine.Frames(3);
		Assert.Equal(-18, wheel.GetAngle(), 3);
	}

	[Fact]
	public void BoatViewTouchWheelTurnsBoatAndSpringsBack()
	{
		Level1();
		GameObject boat = GameObject.FindWithTag("CaptainBoat");
		// The boat view's wheel rides on the boat camera; it starts once 1PV shows that camera.
		boat.GetComponent<gUIlast>().set1PView();
		GameObject.Find("CameraBoat-last").AddComponent<steeringWheel2>();
		Engine.Frame();
		DragWheel();
		Assert.Equal(315, GameObject.FindWithTag("timone_camera2").transform.localEulerAngles.z, 2);
		Assert.Equal(0.225f, boat.rigidbody.angularVelocity.y, 3);
		Engine.Frames(3);
		Assert.Equal(0.185f, boat.rigidbody.angularVelocity.y, 3);
	}

	[Fact]
	public void TouchedBodyNameShows()
	{
		Level1();
		// The level has no MainCamera: one where the character camera is, whose ray through
		// (512, 151) meets the wheel TIMONE (a box collider with a rigidbody).
		Scene.Make("Main Camera", null, "MainCamera", new Vector3(0, 5, -20)).AddComponent<Camera>();
		var debug = Scene.Make("debug").AddComponent<TurnSteeringWheel>();
		Touch(512, 151, TouchPhase.Began);
		Assert.Equal("TIMONE", typeof(TurnSteeringWheel).GetField("nameObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(debug));
	}

	[Fact]
	public void CaptainTurnsHoldsAndUnwindsTheWheel()
	{
		Level1();
		GameObject captain = GameObject.FindWithTag("boat_captain");
		Animation animation = captain.AddComponent<Animation>();
		animation.AddClip("anim_char_captain_timon_R", 1.5f);
		animation.AddClip("anim_char_captain_timon_L", 1.5f);
		captain.AddComponent<CaptainController>();
		Engine.Frames(110); // the intro plays: playedOnce
		Press(512, 100);
		Engine.Frame();
		Input.mousePosition = new Vector3(612, 100, 0);
		Engine.Frames(60);
		AnimationState right = animation["anim_char_captain_timon_R"];
		Assert.True(animation.isPlaying);
		Assert.Equal(0, right.speed);
		Assert.Equal(0.84f, right.time, 2);
		Input.SetMouseButton(0, false);
		Engine.Frames(20);
		Assert.Equal(1, right.speed);
		Assert.True(right.time > 0.9f);
	}

	[Fact]
	public void FastWheelSpinTurnsTheBoat()
	{
		Level1();
		GameObject boat = GameObject.FindWithTag("CaptainBoat"), wheel = GameObject.FindWithTag("boat_timone");
		// Heading 90: the spinning wheel's world rotation has a y part to turn the boat by.
		boat.transform.eulerAngles = new Vector3(0, 90, 0);
		wheel.AddComponent<Rigidbody>().angularVelocity = wheel.transform.right * 2;
		wheel.AddComponent<RotateCaptainBoat>();
		Engine.Frames(5);
		Assert.Equal(93.6f, boat.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void WheelKeepsItsConstraints()
	{
		Level1();
		GameObject wheel = GameObject.FindWithTag("boat_timone");
		wheel.AddComponent<Rigidbody>();
		wheel.AddComponent<FreezePositionRotation>();
		Engine.Frame();
		wheel.rigidbody.constraints = RigidbodyConstraints.None;
		Engine.Frame();
		// All position and the x and y rotations frozen: only the wheel's z turn is left free.
		Assert.Equal((RigidbodyConstraints)62, wheel.rigidbody.constraints);
	}

	[Fact]
	public void ReversingIntoAnObstacleStops()
	{
		Level1();
		GameObject boat = GameObject.FindWithTag("CaptainBoat"), rock = Scene.Make("rock");
		var back = GameObject.FindWithTag("Pato").AddComponent<PatoBackCollider>();
		rock.layer = 10; // an obstacle layer
		gUIlast.currentVelocity = "Back";
		Engine.Frames(10);
		Assert.Equal(0.4f, boat.transform.position.z, 3);
		Engine.Send(back, "OnTriggerEnter", rock.AddComponent<BoxCollider>());
		Engine.Frames(10);
		Assert.Equal("Stop", gUIlast.currentVelocity);
		Assert.Equal(0.4f, boat.transform.position.z, 3);
	}
}
