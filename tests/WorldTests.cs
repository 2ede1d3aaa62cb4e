/*
 * Level 1 game components are tested by driving the scene through the test engine. Each test
 * fetches or builds objects, adds the component under test, steps frames with Engine.Frame or
 * Engine.Frames, and sends trigger or particle messages straight to objects instead of relying on
 * physics. It then checks transforms, emitters and static flags. Several tests write static game
 * state, such as gUIlast.currentVelocity, gUIlast.currentSpeed and MainGameLogic.thereIsFire,
 * which the components read on later frames. ChaseCamera and Wall are shared setup: ChaseCamera
 * builds the camera rig, and Wall makes the layered colliders that the trigger messages carry.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	/// <summary>
	/// GameObject.Find treats a slash-separated name as a path through the hierarchy and returns
	/// only active objects, so a null result can also mean the object is inactive.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name);

	[Fact]
	public void WaterPutsOutTheFire()
	{
		Scene.Level1();
		// The component is added before the first frame so that it is running when the fire
		// starts; the fire button group must then be unfindable while the fire burns and findable
		// again once the fire is out.
		Find("CameraCharacter/interface_cannon/button cannon fire group").AddComponent<HideCannonFireButton>();
		Engine.Frame();
		((DragRigidbody)Find("MainGameScripts").GetComponent("DragRigidbody")).activeCannonInterface();
		((MainGameLogic)Find("MainGameScripts").GetComponent("MainGameLogic")).createFire();
		Engine.Frame();
		// Single requires exactly one Fire object to have an emitting OuterCore after createFire,
		// and fails on zero or several.
		GameObject burning = GameObject.FindGameObjectsWithTag("Fire").Single(f => f.transform.Find("OuterCore").particleEmitter.emit);
		GameObject water = Find("WaterCannonFontane"), bigFire = burning.transform.Find("Big_Fire").gameObject;
		Assert.True(bigFire.active && Find("ARROW_FOLLOW_DIRECTION").renderer.enabled);
		Assert.Null(Find("button cannon fire group"));
		// Three hits dim the fire without putting it out: smoke minEmission falls from 200 to
		// 199.7 and Big_Fire maxParticles from 3000 to 2940, which fits 0.1 and 20 less per hit.
		for (int i = 0; i < 3; i++) Engine.SendMessage(burning, "OnParticleCollision", water);
		Assert.True(MainGameLogic.thereIsFire);
		Assert.Equal(199.7f, burning.transform.Find("smoke").particleEmitter.minEmission, 3);
		Assert.Equal(2940, bigFire.particleSystem.maxParticles);
		// The count starts at 3 to include the earlier hits, so hits ends as the total number of
		// collisions, counting the one that cleared thereIsFire.
		int hits = 3;
		for (; MainGameLogic.thereIsFire; hits++) Engine.SendMessage(burning, "OnParticleCollision", water);
		Assert.InRange(hits, 2000, 2002);
		// Putting the fire out must also stop Big_Fire and OuterCore, restore the smoke and
		// particle limits, hide both navigation renderers and reset the cannon button material.
		Assert.False(MainGameLogic.thereIsFire || bigFire.active || burning.transform.Find("OuterCore").particleEmitter.emit);
		Assert.Equal(200, burning.transform.Find("smoke").particleEmitter.minEmission);
		Assert.Equal(3000, bigFire.particleSystem.maxParticles);
		Assert.False(Find("navigation_top").renderer.enabled || Find("ARROW_FOLLOW_DIRECTION").renderer.enabled);
		Assert.Equal("CANNON", Find("button cannon open").renderer.material.name);
		Assert.NotNull(Find("button cannon fire group"));
	}

	[Fact]
	public void SirenRisesInAFireThenLightsAndSpins()
	{
		Scene.Level1();
		// The siren starts 0.766 below the Pato origin; the later localPosition.y of 0.234 means
		// that a fire raises it by exactly 1.
		GameObject siren = Scene.Make("SIRENA", Find("Pato"), "Untagged", new Vector3(0, -0.766f, 0));
		siren.AddComponent<ShowHideSirenaFire>();
		GameObject light = Scene.Make("light", siren), rotating = Scene.Make("SIRENA_ROTATING", siren);
		light.transform.localEulerAngles = new Vector3(10, 30, 5);
		light.AddComponent<RotationLightSirena>();
		GameObject spot = Scene.Make("Spotlight-Pato"), sun = Scene.Make("Directional light-Pato");
		Engine.Frame();
		Assert.False(spot.active || sun.active);
		// The light turns 4 degrees a frame about y from its start of 30, with x and z flattened
		// to 0, and SIRENA_ROTATING copies that y: 34 after one frame, 70 after ten.
		Near(new Vector3(0, 34, 0), rotating.transform.localEulerAngles);
		Engine.Frames(9);
		Near(new Vector3(0, 70, 0), light.transform.localEulerAngles);
		Assert.Equal(70, rotating.transform.localEulerAngles.y, 3);
		((MainGameLogic)Find("MainGameScripts").GetComponent("MainGameLogic")).createFire();
		Engine.Frames(50);
		Assert.Equal(0.234f, siren.transform.localPosition.y, 3);
		// The lights stay off for the first 50 frames of the fire and are on after 30 more.
		Assert.False(spot.active || sun.active);
		Engine.Frames(30);
		Assert.True(spot.active && sun.active);
		// Clearing the static flag alone starts the retreat; the spotlight stays on for 50 frames
		// and both lights are off within 30 more.
		MainGameLogic.thereIsFire = false;
		Engine.Frames(50);
		Assert.True(spot.active);
		Engine.Frames(30);
		Assert.False(spot.active || sun.active);
	}

	[Fact]
	public void WaterCannonLogsWhatItHits()
	{
		Level1();
		GameObject water = Find("WaterCannonFontane");
		water.AddComponent<WaterCannonCollision>();
		// Console output is captured so that the component's log line can be read back, and
		// restored before the assert.
		TextWriter output = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		Engine.SendMessage(water, "OnParticleCollision", Find("Fire1"));
		Console.SetOut(output);
		Assert.Equal("Particle Name:Fire1", log.ToString().Trim());
	}

	/// <summary>Level 1 with the chase camera rig on CameraCharacter and its two collider helpers; the intro played out.</summary>
	static GameObject ChaseCamera()
	{
		Scene.Level1();
		GameObject camera = Find("CameraCharacter");
		Scene.Make("CameraCharacterColliderHelper").AddComponent<CameraObjectColliderHelper>();
		Scene.Make("CameraCharacterColliderHelper2").AddComponent<CameraObjectColliderHelper2>();
		var orbit = camera.AddComponent<OrbitCameraMouse>();
		orbit.target = Boat.transform;
		// Unit orbit speeds give the drag angles checked in DragOrbitsTheCameraThenItGlides.
		orbit.xSpeed = orbit.ySpeed = 1;
		var follow = camera.AddComponent<CameraFollow3PV>();
		follow.target = Boat.transform;
		follow.parentRigidbody = Boat.rigidbody;
		camera.AddComponent<PinchCameraMobile2>();
		camera.AddComponent<cameraCollision>();
		Engine.Frames(101);
		return camera;
	}

	/// <summary>
	/// The returned collider is passed as the other collider in trigger messages; its layer alone
	/// decides whether a helper reacts.
	/// </summary>
	static Collider Wall(int layer)
	{
		GameObject wall = Scene.Make("wall");
		wall.layer = layer;
		return wall.AddComponent<BoxCollider>();
	}

	[Fact]
	public void ChaseCameraFollowsBehindTheBoat()
	{
		GameObject camera = ChaseCamera(), helper = Find("CameraCharacterColliderHelper");
		gUIlast.currentVelocity = "Moderate";
		gUIlast.currentSpeed = -5;
		Boat.transform.localEulerAngles = new Vector3(0, 90, 0);
		Engine.Frames(100);
		Vector3 boat = Boat.transform.position;
		// After 100 frames with the boat at heading 90, the camera sits 20 units along +x from the
		// boat at a world height of 15.
		Near(boat + new Vector3(20, 15 - boat.y, 0), camera.transform.position);
		// While the helper touches an obstacle layer, the camera leaves the helper's position; on
		// exit it is back on the helper within a single frame.
		Engine.SendMessage(helper, "OnTriggerEnter", Wall(10));
		Engine.Frames(10);
		Assert.NotEqual(helper.transform.position, camera.transform.position);
		Engine.SendMessage(helper, "OnTriggerExit", Wall(10));
		Engine.Frame();
		Near(helper.transform.position, camera.transform.position);
	}

	[Fact]
	public void DragOrbitsTheCameraThenItGlides()
	{
		GameObject camera = ChaseCamera();
		Near(new Vector3(0, 320, 0), camera.transform.eulerAngles);
		Press(512, 400);
		Engine.Frame();
		Input.mousePosition = new Vector3(612, 350, 0);
		Engine.Frame();
		// A drag 100 right and 50 down turns the camera from (0, 320, 0) to (1, 322, 0) and keeps
		// it 20 from the boat.
		Near(new Vector3(1, 322, 0), camera.transform.eulerAngles);
		Assert.Equal(20, (camera.transform.position - Boat.transform.position).magnitude, 3);
		Input.SetMouseButton(0, false);
		// After release the orbit keeps gliding, reaching 16.5 and 353 after 40 frames.
		Engine.Frames(40);
		Vector3 glided = camera.transform.eulerAngles;
		Assert.Equal(16.5f, glided.x, 3);
		Assert.Equal(353, glided.y, 3);
		// A drag from lower on the screen, at y 200, leaves the angles exactly as they were.
		Press(512, 200);
		Engine.Frame();
		Input.mousePosition = new Vector3(612, 200, 0);
		Engine.Frames(2);
		Assert.Equal(glided, camera.transform.eulerAngles);
	}

	static void Pinch(float spread)
	{
		// Only the second finger carries deltaPosition, so spread alone changes the gap between
		// the two touches; the frame with no touches afterwards ends the pinch.
		Input.touches = new[] { new Touch { position = new Vector2(400, 400) }, new Touch { position = new Vector2(600, 400), deltaPosition = new Vector2(spread, 0) } };
		Engine.Frame();
		Input.touches = new Touch[0];
		Engine.Frame();
	}

	[Fact]
	public void PinchZoomsClamped()
	{
		GameObject camera = ChaseCamera();
		Pinch(10);
		// A spread of 10 cuts the distance from 20 to 16; the orbit and follow scripts keep the
		// same static distance, and the camera actually moves there.
		Assert.Equal(16, OrbitCameraMouse.distance, 3);
		Assert.Equal(16, CameraFollow3PV.distance, 3);
		Assert.Equal(16, (camera.transform.position - Boat.transform.position).magnitude, 3);
		// Pinching in by 100 and out by 100 pins the distance at 35 and 15, the ends of its range.
		Pinch(-100);
		Assert.Equal(35, CameraFollow3PV.distance);
		Pinch(100);
		Assert.Equal(15, OrbitCameraMouse.distance);
	}

	[Fact]
	public void ColliderHelperFlagsByLayer()
	{
		ChaseCamera();
		GameObject helper = Find("CameraCharacterColliderHelper"), helper2 = Find("CameraCharacterColliderHelper2"), camera = Find("CameraCharacter");
		// A layer 5 wall sets none of the three flags; each listed layer sets both helper flags on
		// enter and clears them on exit.
		foreach (GameObject probe in new[] { helper, helper2, camera }) Engine.SendMessage(probe, "OnTriggerEnter", Wall(5));
		Assert.False(CameraObjectColliderHelper.collisioned || CameraObjectColliderHelper2.collisioned2 || cameraCollision.aw);
		foreach (int layer in new[] { 10, 14, 21, 22, 23, 26 })
		{
			foreach (GameObject probe in new[] { helper, helper2 }) Engine.SendMessage(probe, "OnTriggerEnter", Wall(layer));
			Assert.True(CameraObjectColliderHelper.collisioned && CameraObjectColliderHelper2.collisioned2);
			foreach (GameObject probe in new[] { helper, helper2 }) Engine.SendMessage(probe, "OnTriggerExit", Wall(layer));
			Assert.False(CameraObjectColliderHelper.collisioned || CameraObjectColliderHelper2.collisioned2);
		}
		// cameraCollision.aw turns true on exiting a layer 14 wall but not a layer 21 wall, and
		// any later enter, even on layer 5, clears it.
		Engine.SendMessage(camera, "OnTriggerExit", Wall(21));
		Assert.False(cameraCollision.aw);
		Engine.SendMessage(camera, "OnTriggerExit", Wall(14));
		Assert.True(cameraCollision.aw);
		Engine.SendMessage(camera, "OnTriggerEnter", Wall(5));
		Assert.False(cameraCollision.aw);
	}

	[Fact]
	public void FollowersKeepPlaceLevelFacingOffsetAndClear()
	{
		Level1();
		GameObject boat = Boat, follower = Scene.Make("follower"), mark = Scene.Make("watermark", boat), sign = Scene.Shown("sign", null, "Untagged", new Vector3(0, 5, 10));
		follower.AddComponent<followBoat>();
		mark.AddComponent<lockWatermarkRotation>();
		sign.AddComponent<LookAtCamera>();
		sign.AddComponent<Transparency>().go = sign;
		GameObject walker = Scene.Make("walker", Scene.Make("walker root", null, "Untagged", new Vector3(3, 0, 4)));
		walker.AddComponent<Animation>().AddClip("walk", 1);
		walker.AddComponent<animationPositionOffset>();
		boat.transform.position = new Vector3(3, 0.5f, 4);
		boat.transform.localEulerAngles = new Vector3(10, 30, 5);
		Engine.Frame();
		// With the boat at y 0.5, the follower lands 6.51 above the boat at the same x and z and
		// copies its whole rotation.
		Near(new Vector3(3, 7.01f, 4), follower.transform.position);
		Assert.Equal(boat.transform.rotation.eulerAngles, follower.transform.eulerAngles);
		// The watermark keeps world up while still taking the boat's 30 degree yaw.
		Near(Vector3.up, mark.transform.up);
		Assert.Equal(30, mark.transform.eulerAngles.y, 3);
		Vector3 toCamera = Find("CameraCharacter").transform.position - sign.transform.position;
		Near(toCamera / toCamera.magnitude, sign.transform.forward);
		Assert.Equal(0, sign.renderer.material.color.a);
		Near(new Vector3(3, 0, 4), walker.transform.parent.position);
		walker.animation.Play("walk");
		Engine.Frame();
		// Playing walk moves the walker's parent from (3, 0, 4) to the world origin.
		Near(Vector3.zero, walker.transform.parent.position);
	}

	[Fact]
	public void FishesLandInFrontCircleAndGo()
	{
		Level1();
		GameObject main = Find("BOAT MAIN"), area = Scene.Make("FishesArea");
		var school = main.AddComponent<FishesScript>();
		var kinds = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject kind = Scene.Make("FISH_" + (i + 1), null, "fish");
			kind.AddComponent<Rigidbody>();
			kind.AddComponent<FishBoatVelocity>();
			Scene.Make("fish", kind).AddComponent<FishCollision>();
			kinds[i] = kind.transform;
		}
		(school.Fish1, school.Fish2, school.Fish3) = (kinds[0], kinds[1], kinds[2]);
		area.AddComponent<FishesAreaCollider>();
		main.transform.localEulerAngles = new Vector3(0, 50, 0);
		gUIlast.currentVelocity = "Moderate";
		gUIlast.currentSpeed = -5;
		Engine.Frame();
		// Each message carries a fresh box collider on Pato, so five separate entries reach the
		// fish area.
		for (int i = 0; i < 5; i++) Engine.SendMessage(area, "OnTriggerEnter", Find("Pato").AddComponent<BoxCollider>());
		var born = new System.Collections.Generic.Dictionary<GameObject, int>();
		for (int frame = 0; frame < 1200; frame++)
		{
			Engine.Frame();
			// On its first frame each clone must sit in main's local space at y -18, within 15 of
			// (12, -18, -40) and with z above -40 (a half circle), rotated (0, 190, 90); on every
			// later frame it must move at the boat's velocity.
			foreach (GameObject fish in GameObject.FindGameObjectsWithTag("fish").Where(g => g.name.EndsWith("(Clone)")))
				if (born.TryAdd(fish, frame))
				{
					Vector3 spot = main.transform.InverseTransformPoint(fish.transform.position);
					Assert.True(spot.y == -18 && spot.z > -40 && (spot - new Vector3(12, -18, -40)).magnitude <= 15, spot.ToString());
					Near(new Vector3(0, 190, 90), fish.transform.eulerAngles);
				}
				else Assert.Equal(Boat.rigidbody.velocity, fish.rigidbody.velocity);
			// A destroyed clone compares false, so this finds fish gone since the last frame; each
			// must have lived exactly 425 frames, and -1 marks it so it is checked once.
			foreach (var fish in born.Where(f => !f.Key && f.Value >= 0).ToList())
			{
				Assert.Equal(425, frame - fish.Value);
				born[fish.Key] = -1;
			}
		}
		Assert.NotEmpty(born);
		// Every clone spawned within the 1200 frames must also be destroyed within them.
		Assert.All(born.Values, v => Assert.Equal(-1, v));
	}

	[Fact]
	public void WhaleCirclesStopsAtTheBoatAndSpouts()
	{
		Level1();
		GameObject center = Scene.Make("center", null, "Untagged", new Vector3(0, 0, 100)), whale = Scene.Make("anim_wale4", null, "Untagged", new Vector3(30, 0, 100));
		GameObject reference = Scene.Make("reference", null, "Untagged", new Vector3(30, 0, 110));
		whale.AddComponent<Animation>().AddClip("lanza_sombrero", 2);
		ParticleEmitter fountain = Scene.Make("Water Fountain", whale).AddComponent<ParticleEmitter>();
		var script = whale.AddComponent<WaleScript>();
		(script.center, script.reference) = (center.transform, reference.transform);
		reference.AddComponent<lookWhaleReference>().center = center.transform;
		Engine.Frames(50);
		// After 50 frames the whale and its reference have both turned 2 degrees about the center,
		// and the whale faces along the turned forward.
		Near(center.transform.position + Quaternion.Euler(0, 2, 0) * new Vector3(30, 0, 0), whale.transform.position);
		Near(center.transform.position + Quaternion.Euler(0, 2, 0) * new Vector3(30, 0, 10), reference.transform.position);
		Near(Quaternion.Euler(0, 2, 0) * Vector3.forward, whale.transform.forward);
		Collider hull = Scene.Make("hull", Boat).AddComponent<BoxCollider>();
		// The boat's collider, received by OnTriggerStay, holds the whale and its reference still
		// until OnTriggerExit.
		Engine.SendMessage(whale, "OnTriggerStay", hull);
		Vector3 stopped = whale.transform.position, stoppedReference = reference.transform.position;
		Engine.Frames(50);
		Assert.Equal(stopped, whale.transform.position);
		Assert.Equal(stoppedReference, reference.transform.position);
		Engine.SendMessage(whale, "OnTriggerExit", hull);
		Engine.Frame();
		Assert.NotEqual(stopped, whale.transform.position);
		int frames = 0;
		while (!whale.animation.isPlaying && frames++ < 5000) Engine.Frame();
		Assert.True(fountain.emit);
		while (whale.animation.isPlaying) Engine.Frame();
		Engine.Frames(10);
		// After the clip ends the fountain must stop emitting together with the animation.
		Assert.Equal(whale.animation.isPlaying, fountain.emit);
	}

	[Fact]
	public void CharacterWalksAtTheEndOfTheTakeAndStopsEarly()
	{
		Level1();
		GameObject character = Scene.Make("character");
		character.transform.localEulerAngles = new Vector3(0, 90, 0);
		character.AddComponent<Animation>().AddClip("C4D Animation Take", 13);
		Rigidbody body = character.AddComponent<Rigidbody>();
		character.AddComponent<moveCharacterAnim1>();
		Engine.Frame();
		character.animation.Play("C4D Animation Take");
		body.velocity = Vector3.right;
		// At 1/60 s a frame, velocity is kept for 46 frames and zeroed on the 47th (about 0.78 s);
		// walking starts on frame 721 (about 12.02 s of the 13 s take).
		Engine.Frames(46, 1 / 60f);
		Near(Vector3.right, body.velocity);
		Engine.Frame(1 / 60f);
		Near(Vector3.zero, body.velocity);
		Engine.Frames(673, 1 / 60f);
		Near(Vector3.zero, body.velocity);
		Engine.Frame(1 / 60f);
		Near(new Vector3(0, 0, 0.78293335f), body.velocity);
	}

	[Fact]
	public void DisableCollidersFindsItsLayer()
	{
		Level1();
		// All four objects are on layer 9, and one is inactive; the finder must list the three
		// active ones, the boat child included, in this order.
		GameObject[] layer9 = { Scene.Make("a"), Scene.Make("b", Find("CaptainBoat")), Scene.Make("hidden"), Scene.Make("finder") };
		foreach (GameObject g in layer9) g.layer = 9;
		layer9[2].SetActive(false);
		var finder = layer9[3].AddComponent<DisableColliders>();
		Engine.Frame();
		Assert.Equal(new[] { layer9[0], layer9[1], layer9[3] }, typeof(DisableColliders).GetField("objects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(finder));
	}
}
