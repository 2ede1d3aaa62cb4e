/*
 * Drives level 1 through dock, crane, island-exit, bag-texture, plant-growing and camera-sequence
 * scenarios. Each test builds only the objects the game scripts look up by name, path or tag, then
 * advances the engine by fixed frame counts and time steps. The static helpers Islands, Dock,
 * Character and Hull assemble the shared layout. Islands adds five tagged islands, each with a
 * plant camera and plant mesh, and Dock adds a dock with its camera and sign. Character adds a
 * character and its animated bag, and Hull places the boat's collider relative to a dock. Tests
 * send trigger messages with that collider and then assert on parenting, camera states and
 * MainGameLogic statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DockTests : SceneTest
{
	/// <summary>
	/// Suffixes of the per-island plant camera script names, matched by index to names, so
	/// islands[2] goes with "ICELAND".
	/// </summary>
	static readonly string[] islands = { "Volcano", "Octopus", "Iceland", "Skull", "Caribe" };
	/// <summary>
	/// Scene names of the islands; the boarding test treats names[0] as the origin and the rest as
	/// allowed destinations.
	/// </summary>
	static readonly string[] names = { "VOLCANO 1", "OCTOPUS", "ICELAND", "SKULL", "ISLA CARRIBE group" };

	/// <summary>
	/// Looked up on every access rather than cached, so it always refers to the camera of the scene
	/// built for the current test.
	/// </summary>
	static Camera Camera3PV => GameObject.Find("CameraCharacter").camera;

	/// <summary>Level 1 in play (the 3PV camera on) with the five islands: plant camera, arrow target, a plants mesh of 120 vertices.</summary>
	static void Islands()
	{
		Level1();
		// Starts with the player camera on, so tests can check that plant and dock cameras take
		// the view and hand it back.
		Camera3PV.enabled = true;
		GameObject plant = Scene.Shown("plant");
		// Copies made from the plant template carry this grower; the plant test checks their scale
		// reaching 1.5.
		plant.AddComponent<PlantPrefabGrower>();
		for (int i = 0; i < 5; i++)
		{
			// Islands sit 100 apart along x at z 100; for example, i = 2 gives ICELAND at (300, 0,
			// 100). The gameIsland tag makes them candidates for destination selection.
			GameObject island = Scene.Make(names[i], null, "gameIsland", new Vector3(100 * i + 100, 0, 100));
			// Local offset (0, 10, -30) puts the camera 30 units out and 10 up, the radius and
			// height the circling test checks.
			GameObject camera = Scene.Make("CameraPlants", island, "Untagged", new Vector3(0, 10, -30));
			// Starts disabled, so only activeCamera or a landing turns it on.
			camera.AddComponent<Camera>().enabled = false;
			// Added by type name and held as dynamic because each island has a differently named
			// script with the same rotateAround and camera3PV fields.
			dynamic script = camera.AddComponent("CameraPlants" + islands[i]);
			script.rotateAround = island;
			script.camera3PV = Camera3PV.gameObject;
			Scene.Make("reorientateArrowArea", island);
			// Builds the island/PlantsMeshes/mesh1 path that the plant test finds by name.
			var vertexs = Scene.Make("mesh1", Scene.Make("PlantsMeshes", island)).AddComponent<iterateVertexs>();
			// 120 vertices with upward normals: more than the 100 plants the plant test expects
			// after six calls of 20.
			vertexs.mesh1 = new Mesh { vertices = new Vector3[120], normals = Enumerable.Repeat(Vector3.up, 120).ToArray() };
			// All four plant variants point at one template, so whichever is chosen, every
			// planting is counted as "plant(Clone)".
			vertexs.planta1 = vertexs.planta2 = vertexs.planta3 = vertexs.planta4 = plant.transform;
		}
		// One frame so Start runs on everything added above before the test acts.
		Engine.Frame();
	}

	/// <summary>A dock with its camera and sign (an island's: island/group/dock).</summary>
	static GameObject Dock(GameObject parent)
	{
		// Dock at local (12, 0, 8); Hull places the boat in this dock's local space.
		GameObject dock = Scene.Make("muelle", parent, "Untagged", new Vector3(12, 0, 8));
		// Disabled here; the boarding test expects the dock trigger to turn it on.
		Scene.Make("CameraPuerto", dock).AddComponent<Camera>().enabled = false;
		GameObject sign = Scene.Make("characters_sign", dock);
		Scene.Make("disk", sign);
		Scene.Shown("Cylinder", sign);
		return dock;
	}

	/// <summary>A character (the LION) and its bag with the plant texture.</summary>
	static GameObject Character(GameObject parent, string texture)
	{
		// Tagged "character" so game scripts can find it by tag.
		GameObject character = Scene.Make("LION", parent, "character");
		character.AddComponent<Animation>();
		// Registers the clips the dock scripts play by name, so animation.isPlaying can be
		// asserted.
		foreach (string clip in new[] { "boarding", "landing", "standing END", "standing START", "navigating" }) character.animation.AddClip(clip, 1);
		// The bag is a sibling of the character under the same parent, not its child.
		GameObject bag = Scene.Make("characterBag", parent, "characterBag");
		bag.AddComponent<Animation>();
		foreach (string clip in new[] { "take up", "take down", "null_move" }) bag.animation.AddClip(clip, 1);
		// The texture name carries the plant variant; for example, "bag_plant_2_3" leads to the
		// material "planta_2_3_material_iceland" on ICELAND.
		Scene.Shown("Bag_strawberry", Scene.Make("Bag null.1", bag)).renderer.material.mainTexture = new Texture2D { name = texture };
		return character;
	}

	/// <summary>The boat's hull collider, placed at the dock point given.</summary>
	static Collider Hull(GameObject dock, float x)
	{
		// The boat goes to dock-local (x, 0, -8); the tests use x = -9 and x = -11 to get
		// different dock outcomes.
		Boat.transform.position = dock.transform.TransformPoint(new Vector3(x, 0, -8));
		// Reuses an existing hull child, so repeated calls in one test return the same collider
		// instead of adding another.
		return Boat.transform.Find("hull")?.GetComponent<BoxCollider>() ?? Scene.Make("hull", Boat).AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Counts only instantiated copies, which Unity names with the "(Clone)" suffix, and not the
	/// template itself.
	/// </summary>
	static int Plants() => Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == "plant(Clone)");

	[Fact]
	public void BoardingFromTheFarSideCarriesTheCharacterToADestination()
	{
		Islands();
		GameObject dock = Dock(Scene.Make("docks", GameObject.Find("VOLCANO 1")));
		var trigger = dock.AddComponent<muelleColliderTrigger>();
		GameObject lion = Character(dock, "bag_plant_1_1");
		Engine.Frame();
		// At x = -9 nothing boards: after 8 seconds the lion is still on the dock and noFire stays
		// false.
		Engine.Send(trigger, "OnTriggerEnter", Hull(dock, -9));
		Engine.Frames(80, 0.1f);
		Assert.False(MainGameLogic.noFire);
		Assert.Equal(dock.transform, lion.transform.parent);

		// At x = -11 the trigger starts boarding and switches to the dock camera at once.
		Engine.Send(trigger, "OnTriggerEnter", Hull(dock, -11));
		Assert.True(dock.transform.Find("CameraPuerto").camera.enabled);
		Engine.Frames(50, 0.1f);
		// After 5 more seconds, the boat is expected to sit at dock-local (3.5, 0, -8).
		Near(dock.transform.TransformPoint(new Vector3(3.5f, 0, -8)), Boat.transform.position);
		Assert.True(lion.animation.isPlaying);
		Engine.Frames(12, 0.1f);
		// After 1.2 more seconds, the lion is on board under the Pato-tagged object and the boat
		// faces roughly along negative x.
		Assert.Equal(GameObject.FindWithTag("Pato").transform, lion.transform.parent);
		Assert.True(Boat.transform.forward.x < -0.5f);
		Assert.Equal("VOLCANO 1", MainGameLogic.islandOrigin);
		// The destination may be any island except the origin VOLCANO 1.
		Assert.Contains(MainGameLogic.islandDestination, names.Skip(1));
		var arrow = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		Assert.Equal(GameObject.Find(MainGameLogic.islandDestination).transform.Find("reorientateArrowArea").gameObject, arrow.GetComponent<ArrowFollowDirection>().lookAt);
		Assert.True(arrow.renderer.enabled);
		Assert.Equal("LION", arrow.transform.parent.Find("navigation_bottom").renderer.material.name);
		Assert.True(Camera3PV.enabled);
		// Boarding ends with the boat no longer kinematic, so physics moves it again.
		Assert.False(Boat.rigidbody.isKinematic);
	}

	[Fact]
	public void LandingAtTheDestinationPlantsAndShowsTheIsland()
	{
		Islands();
		GameObject iceland = GameObject.Find("ICELAND"), dock = Dock(Scene.Make("docks", iceland));
		var trigger = dock.AddComponent<muelleColliderTrigger>();
		// The lion starts on board with ICELAND preset as the destination, so this dock counts as
		// an arrival.
		GameObject lion = Character(GameObject.FindWithTag("Pato"), "bag_plant_2_3");
		MainGameLogic.islandDestination = "ICELAND";
		GameObject hud = Scene.Make("HUD");
		// The HUD is expected to be hidden during the plant view and active again afterwards.
		hud.layer = 8;
		Engine.Frame();
		Engine.Send(trigger, "OnTriggerEnter", Hull(dock, -11));
		// noFire is set as soon as the boat enters, before the landing plays.
		Assert.True(MainGameLogic.noFire);
		Engine.Frames(62, 0.1f);
		Assert.Equal(dock.transform, lion.transform.parent);
		// One landing plants 20 copies.
		Assert.Equal(20, Plants());
		Assert.Equal("planta_2_3_material_iceland", GameObject.Find("plant(Clone)").renderer.material.name);
		Assert.True(iceland.transform.Find("CameraPlants").camera.enabled);
		Assert.False(Camera3PV.enabled);
		Assert.False(hud.active);
		// Nine more seconds: the plant camera gives the view back, the fire cycle resumes and the
		// arrow is hidden.
		Engine.Frames(90, 0.1f);
		Assert.False(iceland.transform.Find("CameraPlants").camera.enabled);
		Assert.True(Camera3PV.enabled);
		Assert.False(MainGameLogic.noFire);
		Assert.True(hud.active);
		Assert.False(GameObject.Find("ARROW_FOLLOW_DIRECTION").renderer.enabled);
	}

	[Fact]
	public void CraneDockReloadsTheCannonWithTheBagsBalls()
	{
		Level1();
		GameObject faro = GameObject.Find("isla_faro_v6"), crane = Scene.Make("GameObjectGrua", faro);
		Scene.Make("grua_solo_v3", crane).AddComponent<Animation>().AddClip("Leave Box", 10);
		Scene.Make("grua_solo_v3bis", faro);
		GameObject bag = Scene.Shown("Bag"), dock = Dock(crane);
		Scene.Shown("Bag2");
		dock.AddComponent<MuelleColliderGrua>();
		Engine.Frame();
		// Records the bag texture chosen at Start; for "Bag_ball_12", Split('_')[2] gives "12",
		// and the cannon should then show "ball_12".
		string balls = bag.renderer.material.mainTexture.name;
		// Hidden here so the later assert shows that the crane sequence turns it back on.
		GameObject.Find("object count 3").renderer.enabled = false;
		// Sent to the dock GameObject, so every script on it receives OnTriggerEnter.
		Engine.SendMessage(dock, "OnTriggerEnter", Hull(dock, -11));
		Engine.Frames(50, 0.1f);
		Near(dock.transform.TransformPoint(new Vector3(3.5f, 0, -8)), Boat.transform.position);
		Engine.Frames(20, 0.1f);
		// Two seconds after docking, the crane has opened the cannon and plays its "Leave Box"
		// clip.
		Assert.True(MuelleColliderGrua.cannonOpened);
		Assert.True(GameObject.Find("grua_solo_v3").animation.isPlaying);
		Engine.Frames(62, 0.1f);
		Assert.False(bag.renderer.enabled);
		Assert.True(GameObject.Find("object count 3").renderer.enabled);
		Assert.Equal("ball_" + balls.Split('_')[2], CannonScript.cannonBall.renderer.material.mainTexture.name);
		Engine.Frames(45, 0.1f);
		// After 4.5 more seconds, the cannon is closed and control returns to the player, with
		// gUIlast enabled again.
		Assert.False(MuelleColliderGrua.cannonOpened);
		Assert.True(Camera3PV.enabled);
		Assert.False(Boat.rigidbody.isKinematic);
		Assert.True(((gUIlast)Boat.GetComponent("gUIlast")).enabled);
	}

	[Fact]
	public void LeavingTheCranesShowsTheirBagsAndSwapsInTheSecondCraneAfterTheIntro()
	{
		Level1();
		GameObject faro = GameObject.Find("isla_faro_v6"), bis = Scene.Make("GameObjectGruaBis", faro), crane = Scene.Make("GameObjectGrua", faro);
		GameObject second = Scene.Make("grua_solo_v3bis", bis), first = Scene.Make("faro_GRUA ROTANTE", faro);
		Scene.Make("faro_molo.3", faro);
		bis.AddComponent<GruaColliderExit>();
		crane.AddComponent<GruaColliderExit>();
		GameObject bag = Scene.Shown("Bag"), bag2 = Scene.Shown("Bag2");
		bag.renderer.enabled = bag2.renderer.enabled = false;
		Engine.Frame();
		// The second crane starts inactive.
		Assert.False(second.active);
		// A first exit during the intro shows only Bag2 and leaves the second crane off.
		Engine.SendMessage(bis, "OnTriggerExit", Hull(bis, 0));
		Assert.True(bag2.renderer.enabled);
		Assert.False(second.active);
		Assert.False(bag.renderer.enabled);
		// 110 frames at the default step, after which the same exit also swaps the cranes.
		Engine.Frames(110);
		Engine.SendMessage(bis, "OnTriggerExit", Hull(bis, 0));
		Assert.True(second.active);
		Assert.False(first.active);
		Assert.Null(GameObject.Find("faro_molo.3"));
		// Leaving the first crane shows Bag.
		Engine.SendMessage(crane, "OnTriggerExit", Hull(crane, 0));
		Assert.True(bag.renderer.enabled);
	}

	[Fact]
	public void LeavingAnIslandResetsItsCharacterWithANewPlantBag()
	{
		Level1();
		GameObject island = Scene.Make("SKULL");
		island.AddComponent<IslandExitTrigger>();
		GameObject lion = Character(island, "bag_plant_4_1");
		// Moved away from its spot so the reset position is visible.
		lion.transform.localPosition = new Vector3(5, 0, 5);
		Engine.SendMessage(island, "OnTriggerExit", Hull(island, 0));
		Near(new Vector3(-9.298313f, -1.227106f, 56.00488f), lion.transform.localPosition);
		Assert.True(lion.animation.isPlaying);
		Assert.True(island.transform.Find("characterBag").animation.isPlaying);
		// The new bag texture is any plant pair in 1–4 by 1–4.
		Assert.Matches("^bag_plant_[1-4]_[1-4]$", island.transform.Find("characterBag/Bag null.1/Bag_strawberry").renderer.material.mainTexture.name);
	}

	[Fact]
	public void BagsGetRandomPlantAndBallTextures()
	{
		Level1();
		// Forty of each so the random picks cover many values.
		for (int i = 0; i < 40; i++)
		{
			Scene.Shown("plants").AddComponent<SetRandomBagPlantTex>();
			Scene.Shown("balls").AddComponent<GruaCaribeRandomTextBag>();
		}
		Engine.Frame();
		var plants = Object.FindObjectsOfType(typeof(SetRandomBagPlantTex)).Select(b => ((Component)b).renderer.material.mainTexture?.name);
		var balls = Object.FindObjectsOfType(typeof(GruaCaribeRandomTextBag)).Select(b => ((Component)b).renderer.material.mainTexture?.name);
		// Allowed plant textures: variants 1_1–1_4, 2_1–2_3, 3_1–3_2 and 4_1, ten in all.
		Assert.All(plants, name => Assert.Matches("^bag_plant_(1_[1-4]|2_[1-3]|3_[12]|4_1)$", name));
		// Allowed ball textures: Bag_ball_0 through Bag_ball_21.
		Assert.All(balls, name => Assert.Matches("^Bag_ball_([0-9]|1[0-9]|2[01])$", name));
	}

	[Fact]
	public void PlantsFillAHundredVerticesThenFreeTwentyAndGrow()
	{
		Islands();
		var vertexs = GameObject.Find("VOLCANO 1/PlantsMeshes/mesh1").GetComponent<iterateVertexs>();
		// One call plants 20 copies with the bag's variant.
		vertexs.populateVertexs1("bag_plant_3_2", false);
		Assert.Equal(20, Plants());
		Assert.Equal("planta_3_2_material", GameObject.Find("plant(Clone)").renderer.material.name);
		// Five more calls bring the total to 100; the asserted count stays there.
		for (int i = 0; i < 5; i++) vertexs.populateVertexs1("bag_plant_3_2", false);
		Engine.Frame();
		Assert.Equal(100, Plants());
		// Eight seconds of growth take the plant's height scale to about 1.5.
		Engine.Frames(40, 0.2f);
		Assert.Equal(1.5f, GameObject.Find("plant(Clone)").transform.localScale.y, 1);
		// A mesh of 10 vertices: all are planted, freed and planted again, and the call returns.
		var small = Scene.Make("small mesh").AddComponent<iterateVertexs>();
		// Only 10 vertices, fewer than the 20 plants a call places.
		small.mesh1 = new Mesh { vertices = new Vector3[10], normals = Enumerable.Repeat(Vector3.up, 10).ToArray() };
		small.planta1 = vertexs.planta1;
		Engine.Frame();
		// Runs on a task with a 5-second limit, so a call that never returns fails the test
		// instead of hanging it.
		Assert.True(System.Threading.Tasks.Task.Run(() => small.populateVertexs1("bag_plant_1_1", false)).Wait(5000));
		Engine.Frame();
		// 100 plants from the big mesh plus 10 from the small one.
		Assert.Equal(110, Plants());
	}

	[Fact]
	public void PlantCamerasCircleTheirIslandForNineSeconds()
	{
		Islands();
		for (int i = 0; i < 5; i++) ((dynamic)GameObject.Find(names[i] + "/CameraPlants").GetComponent("CameraPlants" + islands[i])).activeCamera();
		// After 8 seconds, every plant camera should be mid-circle.
		Engine.Frames(40, 0.2f);
		foreach (string name in names)
		{
			Transform camera = GameObject.Find(name + "/CameraPlants").transform, island = camera.parent;
			Assert.True(camera.camera.enabled);
			Vector3 offset = camera.position - island.position;
			// The offset keeps radius 30 (29.544² + 5.209² ≈ 900) and height 10 while it moves
			// around the island.
			Near(new Vector3(29.544f, 10, -5.209f), offset);
			// The camera looks straight at the island's origin.
			Near(-offset / offset.magnitude, camera.forward);
		}
		Assert.False(Camera3PV.enabled);
		// By 9.2 seconds all plant cameras are off and the player camera is back.
		Engine.Frames(6, 0.2f);
		Assert.All(names, name => Assert.False(GameObject.Find(name + "/CameraPlants").camera.enabled));
		Assert.True(Camera3PV.enabled);
	}

	[Fact]
	public void DockCamerasMoveAheadLookingAtTheBoatThenGiveTheViewBack()
	{
		Level1();
		// Held as dynamic because both scripts expose lookAt and startSequence.
		dynamic[] sequences = { Scene.Make("CameraPuerto").AddComponent<CameraPuerto>(), Scene.Make("LookAtBoat").AddComponent<LookAtBoat>() };
		foreach (dynamic sequence in sequences)
		{
			sequence.gameObject.AddComponent<Camera>().enabled = false;
			sequence.transform.localPosition = new Vector3(10, 5, 0);
			sequence.lookAt = Boat;
		}
		Boat.transform.position = new Vector3(20, 0, 30);
		Engine.Frame();
		Camera3PV.enabled = true;
		foreach (dynamic sequence in sequences) sequence.startSequence();
		// After 3.6 seconds, both cameras have moved to local z 21.6 and keep the boat in view.
		Engine.Frames(18, 0.2f);
		Assert.False(Camera3PV.enabled);
		foreach (dynamic sequence in sequences)
		{
			Transform camera = sequence.transform;
			Assert.True(camera.camera.enabled);
			Assert.Equal(21.6f, camera.localPosition.z, 3);
			Vector3 aim = Boat.transform.position - camera.position;
			Near(aim / aim.magnitude, camera.forward);
		}
		// By 4 seconds, both give the view back.
		Engine.Frames(2, 0.2f);
		Assert.All(sequences, sequence => Assert.False(((Component)sequence).camera.enabled));
		Assert.True(Camera3PV.enabled);
	}
}
