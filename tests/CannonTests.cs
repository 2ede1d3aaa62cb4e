/*
 * Tests the boat's cannon on level 1. Level caches the boat's CannonScript, and the helpers tap
 * the cannon and fire buttons, wait out the opening, fire one shot, or light a fire through
 * MainGameLogic's createFire. Assertions read the cannon's static flags, the rotations of the
 * doors and gun, and which HUD counters and force indicators are shown, while small scripts added
 * to the HUD are checked against the fire and ammo state. Some tests clear the static
 * MainGameLogic.thereIsFire by hand to end a fire.
 */
using UnityEngine;
using Xunit;

public class CannonTests : SceneTest
{
	/// <summary>
	/// Set by Level at the start of each test to the CannonScript on level 1's boat.
	/// </summary>
	static CannonScript cannon;

	static void Level()
	{
		Level1();
		cannon = GameObject.FindWithTag("CaptainBoat").GetComponent<CannonScript>();
	}

	/// <summary>A tap on level 1's cannon button.</summary>
	static void CannonButton()
	{
		Down(-0.6f, -0.1f);
		Up();
	}

	/// <summary>A tap on the cannon button, then the doors swing open and the cannon rises.</summary>
	static void Open()
	{
		CannonButton();
		// 170 frames cover the whole opening, as the cannonOpened assert after Open shows.
		Engine.Frames(170);
	}

	/// <summary>A tap on level 1's fire button and the frame that fires.</summary>
	static void Shot()
	{
		Down(0.6f, -0.1f);
		Up();
		Engine.Frame();
	}

	static GameObject Face(string path) => GameObject.Find("CameraCharacter").transform.Find("interface_cannon/" + path).gameObject;

	/// <summary>A fire lit, as the scheduled createFire does.</summary>
	static void Fire() => Engine.Send(GameObject.Find("MainGameScripts").GetComponent<MainGameLogic>(), "createFire");

	static float Z(string path) => GameObject.Find(path).transform.localEulerAngles.z;
	static bool Shown(string name) => GameObject.Find(name).renderer.enabled;

	[Fact]
	public void CannonOpensChargesFiresReloadsAndCloses()
	{
		Level();
		GameObject gun = GameObject.Find("cannon"), water = GameObject.Find("WaterCannonFontane");
		Open();
		Assert.True(CannonScript.cannonOpened);
		// When open, the two port doors stand at 269 and 91 degrees about z, the gun is raised to
		// y 1, and no force bar is shown yet.
		Assert.Equal(269, Z("PORT 1/PORT"), 0);
		Assert.Equal(91, Z("PORT 2/PORT.2"), 0);
		Assert.Equal(1, gun.transform.position.y, 1);
		Assert.False(Shown("Cannon force 1"));
		// Holding fire lights the force bar step by step; 54 frames reach force 20 and bar 6.
		Down(0.6f, -0.1f);
		Assert.True(Shown("Cannon force 2"));
		Assert.False(Shown("Cannon force 3"));
		Engine.Frames(54);
		Assert.Equal(20, CannonScript.buttonFireForce);
		Assert.True(Shown("Cannon force 6"));
		// The shot leaves within three frames of the release, with the asserted velocity, and the
		// first ammo counter and force bar hide.
		Input.SetMouseButton(0, false);
		Engine.Frames(3);
		GameObject ball = GameObject.Find("CannonBall(Clone)");
		Assert.Equal(-0.394f, ball.rigidbody.velocity.x, 3);
		Assert.Equal(0.069f, ball.rigidbody.velocity.y, 3);
		Assert.False(Shown("Cannon force 1"));
		Assert.False(Shown("object count 1"));
		// A fire turns on the water fountain's emitter.
		Fire();
		Engine.Frame();
		Assert.True(water.particleEmitter.emit);
		// 15 shots empty the ammo: all 15 balls remain tagged in the scene and the last counter is
		// hidden.
		for (int i = 0; i < 15; i++) Shot();
		Assert.False(cannon.hasAmmo());
		Assert.Equal(15, GameObject.FindGameObjectsWithTag("CannonBall").Length);
		Assert.False(Shown("object count 15"));
		// Reloading removes the fired balls and shows the counters again.
		cannon.reloadCannon("ball");
		Engine.Frame();
		Assert.True(cannon.hasAmmo());
		Assert.Empty(GameObject.FindGameObjectsWithTag("CannonBall"));
		Assert.True(Shown("object count 15"));
		// Closing takes 155 frames, brings the gun back down to y -0.2 and stops the water.
		CannonButton();
		Engine.Frames(155);
		Assert.False(CannonScript.cannonOpened || CannonScript.cannonClosing);
		Assert.Equal(-0.2f, gun.transform.position.y, 1);
		Assert.False(water.particleEmitter.emit);
	}

	[Fact]
	public void FiredBallGrowsAndFloats()
	{
		Level();
		// cannonBall is the object each shot copies; components added to it here appear on the
		// fired clone, which the test reads its BoxCollider from.
		var floater = CannonScript.cannonBall.AddComponent<FloaterJs>();
		floater.enabled = false;
		floater.waterLevel = 5;
		floater.floatHeight = 1;
		CannonScript.cannonBall.AddComponent<BoxCollider>();
		var sea = Scene.Make("sea").AddComponent<BallContactTrigger>();
		Open();
		Shot();
		GameObject ball = GameObject.Find("CannonBall(Clone)");
		Engine.Frames(200);
		// After 200 frames the ball has grown to scale 4.
		Assert.Equal(4, ball.transform.localScale.x, 1);
		float rise = ball.rigidbody.velocity.y;
		Engine.Send(sea, "OnTriggerEnter", ball.GetComponent<BoxCollider>());
		Engine.Frames(10);
		// Touching the sea trigger makes the ball rise: ten frames add 10 × 0.02 × 0.981 = 0.1962
		// to its upward velocity.
		Assert.Equal(rise + 10 * 0.02f * 0.981f, ball.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void BallIconFollowsBallFireAndAmmo()
	{
		Level();
		GameObject icon = Scene.Shown("icon", GameObject.Find("INTERFACE_Baked"));
		var script = icon.AddComponent<UpdateCannonBallIcon>();
		script.waterIconTexture = new Texture2D { name = "icon_water" };
		icon.renderer.material.mainTexture = script.emptyIconTexture = new Texture2D { name = "icon_empty" };
		Engine.Frame();
		string ball = CannonScript.cannonBall.renderer.material.mainTexture.name;
		// The icon shows icon_cannon_ followed by the ball's texture name.
		Assert.Equal("icon_cannon_" + ball, icon.renderer.material.mainTexture.name);
		Fire();
		Engine.Frame();
		Assert.Equal("icon_water", icon.renderer.material.mainTexture.name);
		// thereIsFire is static, so it is cleared by hand before the cannon is opened.
		MainGameLogic.thereIsFire = false;
		Open();
		for (int i = 0; i < 15; i++) Shot();
		Assert.Equal("icon_empty", icon.renderer.material.mainTexture.name);
	}

	[Fact]
	public void CannonButtonMaterialFollowsTheFire()
	{
		Level();
		GameObject open = Face("button cannon open group/button cannon open");
		open.AddComponent<SetCannonButtonMaterial>();
		Open();
		Assert.Equal("CANNON", open.renderer.material.name);
		Fire();
		Engine.Frame();
		// During a fire the open button shows WATERCANNON; it goes back to CANNON on the frame
		// after the fire flag clears.
		Assert.Equal("WATERCANNON", open.renderer.material.name);
		MainGameLogic.thereIsFire = false;
		Engine.Frame();
		Assert.Equal("CANNON", open.renderer.material.name);
	}

	[Fact]
	public void FireButtonHidesDuringAFireAndComesBackInEitherView()
	{
		Level();
		GameObject fire = Face("button cannon fire group");
		fire.AddComponent<HideCannonFireButton>();
		Open();
		Assert.True(fire.active);
		Fire();
		Engine.Frame();
		// A fire hides the fire button group.
		Assert.False(fire.active);
		var gui = Boat.GetComponent<gUIlast>();
		gui.set1PView();
		// Water particles hit the fire in 1PV until thereIsFire clears; after the return to 3PV
		// the button shows again and firing works.
		GameObject burning = GameObject.Find("Big_Fire").transform.parent.gameObject, water = GameObject.Find("WaterCannonFontane");
		while (MainGameLogic.thereIsFire) Engine.SendMessage(burning, "OnParticleCollision", water);
		gui.set3PView();
		Engine.Frame();
		Assert.True(fire.active);
		Shot();
		Assert.NotNull(GameObject.Find("CannonBall(Clone)"));
	}
}
