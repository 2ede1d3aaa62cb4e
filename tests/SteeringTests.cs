using UnityEngine;
using Xunit;

public class SteeringTests : SceneTest
{
	[Fact]
	public void MouseWheelTurnsBoatAndSpringsBack()
	{
		var boat = new GameObject("boat") { tag = "CaptainBoat" };
		Rigidbody body = boat.AddComponent<Rigidbody>();
		var wheel = new GameObject("TIMONE") { tag = "timone_camera" };
		new GameObject("CameraCharacter").AddComponent<steeringWheelMouse>();
		gUIlast.cameraView = "3PV";
		Engine.Frame();
		Press(512, 100);
		Engine.Frame();
		Input.mousePosition = new Vector3(612, 100, 0);
		Engine.Frames(2);
		Assert.Equal(315, wheel.transform.localEulerAngles.z, 2);
		Assert.Equal(0.1125f, body.angularVelocity.y, 3);
		Input.SetMouseButton(0, false);
		Engine.Frames(3);
		Assert.Equal(319, wheel.transform.localEulerAngles.z, 2);
	}
}
