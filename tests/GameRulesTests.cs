/*
 * Checks MainGameLogic's level-1 rules and the HUD, arrow and avatar scripts that follow them.
 * These include the start state, destination choice, the fire timer and the arrow's aim and pulse.
 * They also cover the dock arrow sequence, the navigation panel, avatars, the map and the fire
 * restarting after a delivery. Helpers look objects up again on each call. Island builds a tagged
 * island with its arrow target and an optional waiting character. Hull adds a collider under the
 * boat to pass to triggers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests : SceneTest
{
	static MainGameLogic Logic() => GameObject.Find("MainGameScripts").GetComponent<MainGameLogic>();
	static ArrowFollowDirection Arrow() => GameObject.Find("ARROW_FOLLOW_DIRECTION").GetComponent<ArrowFollowDirection>();
	/// <summary>
	/// HUD parts are children of INTERFACE_Baked under the player camera.
	/// </summary>
	static Transform Hud(string part) => GameObject.Find("CameraCharacter").transform.Find("INTERFACE_Baked/" + part);

	/// <summary>An island (tag gameIsland) with its arrow target and, if named, a waiting character.</summary>
	static GameObject Island(string name, string character = null)
	{
		GameObject island = Scene.Make(name, null, "gameIsland");
		Scene.Make("reorientateArrowArea", island);
		// A waiting character gets the "standing START" clip that island triggers play.
		if (character != null) Scene.Make(character, island, "character").AddComponent<Animation>().AddClip("standing START", 1);
		return island;
	}

	/// <summary>The boat's collider, as the physics engine passes it to a trigger.</summary>
	static Collider Hull() => Scene.Make("hull", GameObject.FindWithTag("CaptainBoat")).AddComponent<BoxCollider>();

	/// <summary>
	/// Each fire's visible part is the Big_Fire child of Fire1 or Fire2.
	/// </summary>
	static GameObject Fire(int i) => GameObject.Find("Fire" + i).transform.Find("Big_Fire").gameObject;

	[Fact]
	public void StartHidesAvatarsFiresAndArrow()
	{
		Level1();
		var avatars = new[] { MainGameLogic.characterAvatarVolcano1, MainGameLogic.characterAvatarSkull, MainGameLogic.characterAvatarOctopus, MainGameLogic.characterAvatarIceland, MainGameLogic.characterAvatarCaribe };
		Assert.All(avatars, a => Assert.False(a.active));
		Assert.False(Fire(1).active || Fire(2).active);
		Assert.False(GameObject.Find("ARROW_FOLLOW_DIRECTION").renderer.enabled);
		Assert.Same(Logic().materialBunny, MainGameLogic.materialBunnyStatic);
		// Joins both names to check the lion and bear materials in one assert.
		Assert.Equal("LION BEAR", MainGameLogic.materialLionStatic.name + " " + MainGameLogic.materialBearStatic.name);
	}

	[Fact]
	public void DestinationIsAFreeIslandNotTheOriginAndShownOnTheHud()
	{
		Level1();
		foreach (string name in new[] { "VOLCANO 1", "OCTOPUS", "ICELAND" }) Island(name);
		// SKULL has a waiting character, so it should never be chosen; together with the origin,
		// this leaves ICELAND and OCTOPUS.
		Island("SKULL", "LION");
		Scene.Make("BEAR", GameObject.Find("Pato"), "character");
		MainGameLogic.islandOrigin = "VOLCANO 1";
		MainGameLogic.onBoardCharacter = "BEAR";
		var seen = new HashSet<string>();
		// Forty picks so that every allowed island is very likely to appear.
		for (int i = 0; i < 40; i++) { Logic().selectDestination(); seen.Add(MainGameLogic.islandDestination); }
		Assert.Equal(new[] { "ICELAND", "OCTOPUS" }, seen.OrderBy(s => s));
		Logic().setNavigationInfo();
		Assert.Same(Logic().getMaterial(MainGameLogic.islandDestination), Hud("navigation_top").renderer.material);
		Assert.Same(Logic().materialBear, Hud("navigation_bottom").renderer.material);
		Assert.Same(GameObject.Find(MainGameLogic.islandDestination + "/reorientateArrowArea"), Arrow().lookAt);
		Assert.True(Arrow().renderer.enabled);
	}

	[Fact]
	public void FirstIslandFoundCanBeTheDestination()
	{
		Level1();
		// With two islands, the first one found must still be picked at least once in 40 tries.
		Island("OCTOPUS");
		Island("ICELAND");
		var seen = new HashSet<string>();
		for (int i = 0; i < 40; i++) { Logic().selectDestination(); seen.Add(MainGameLogic.islandDestination); }
		Assert.Contains("OCTOPUS", seen);
	}

	[Fact]
	public void FireCycleLightsARandomFireAndReschedules()
	{
		Level1();
		Logic().initFire();
		// No fire after 200 seconds, but one at 210.
		Engine.Frames(20, 10);
		Assert.False(MainGameLogic.thereIsFire);
		Engine.Frame(10);
		Assert.True(MainGameLogic.thereIsFire);
		// Exactly one of the two fires burns, and its particle parts emit.
		GameObject fire = Fire(1).active ? Fire(1).transform.parent.gameObject : Fire(2).transform.parent.gameObject;
		Assert.True(Fire(1).active != Fire(2).active);
		Assert.All(new[] { "OuterCore", "InnerCore", "smoke" }, p => Assert.True(fire.transform.Find(p).particleEmitter.emit));
		Assert.Same(Logic().materialFuego, Hud("navigation_top").renderer.material);
		Assert.Same(Logic().materialCaribe, Hud("navigation_bottom").renderer.material);
		Assert.Same(fire, Arrow().lookAt);
		var times = new List<float>();
		// Clears the flag each 10-second frame and records when a new fire starts; the gaps of 60,
		// 120, 240 and 480 seconds are followed by 60 again.
		for (int i = 0; i < 139; i++)
		{
			MainGameLogic.thereIsFire = false;
			Engine.Frame(10);
			if (MainGameLogic.thereIsFire) times.Add(Mathf.Round(Time.time));
		}
		Assert.Equal(new float[] { 630, 690, 810, 1050, 1530, 1590 }, times);
	}

	[Fact]
	public void LastFireCanBurn()
	{
		Level1();
		// Forty tries so the second fire is reached.
		for (int i = 0; i < 40; i++) { MainGameLogic.thereIsFire = false; Logic().createFire(); }
		Assert.True(Fire(2).active);
	}

	[Fact]
	public void ArrowFacesItsTargetAndSharesIt()
	{
		Level1();
		var arrows = new[] { Arrow(), Scene.Make("arrow 2", null, "Untagged", new Vector3(0, 5, -20)).AddComponent<ArrowFollowDirection>() };
		arrows[0].lookAt = Scene.Make("target", null, "Untagged", new Vector3(0, 5, 0));
		arrows[0].getArrowDestination();
		arrows[1].updateArrowDestination();
		Engine.Frame();
		Assert.Same(arrows[0].lookAt, arrows[1].lookAt);
		// Both arrows are expected to have yaw 270 once they share the same target.
		Assert.All(arrows, a => Assert.Equal(270, a.transform.eulerAngles.y, 2));
	}

	[Fact]
	public void ArrowScalePulses()
	{
		var arrow = new GameObject("arrow");
		arrow.transform.localScale = new Vector3(1.5f, 1, 1);
		arrow.AddComponent<ArrowAnimation>();
		var xs = new List<float>();
		for (int i = 0; i < 60; i++) { Engine.Frame(); xs.Add(arrow.transform.localScale.x); }
		int peak = xs.IndexOf(xs.Max());
		// The scale swells from 1.5 to a peak of about 2.5, then falls back to about 1.5.
		Assert.InRange(xs[peak], 2.5f, 2.55f);
		Assert.InRange(xs.Skip(peak).Min(), 1.45f, 1.5f);
	}

	[Fact]
	public void DockArrowsTurnGreenOneByOne()
	{
		var dock = new GameObject("muelle");
		var sequence = dock.AddComponent<ArrowsSequence>();
		sequence.materialGreen = Scene.Material("green");
		sequence.materialRed = Scene.Material("red");
		var arrows = Enumerable.Range(1, 3).Select(i => Scene.Shown("arrow", dock, "arrow_muelle_" + i)).ToArray();
		var seen = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			// Samples after the first frame and then every 30 frames, by the first letter of each
			// material name.
			Engine.Frames(i == 0 ? 1 : 30);
			seen.Add(string.Concat(arrows.Select(a => a.renderer.material.name[0])));
		}
		// The green arrow steps from the third arrow to the first and then wraps around.
		Assert.Equal(new[] { "rrg", "rgr", "grr", "rrg" }, seen);
	}

	[Fact]
	public void EnteringCaribeAimsTheArrowAtItsCentre()
	{
		Level1();
		GameObject island = Island("ISLA CARRIBE group", "LION");
		GameObject centre = Scene.Make("islandCenter", island);
		var trigger = Scene.Make("trigger", island).AddComponent<SetArrowToIsland>();
		Engine.Frame();
		Engine.Send(trigger, "OnTriggerEnter", Hull());
		Assert.True(island.transform.Find("LION").animation.isPlaying);
		Assert.Same(centre, Arrow().lookAt);
	}

	[Fact]
	public void NavigationPanelShowsOnEnterAndHidesOnExit()
	{
		Level1();
		GameObject island = Island("SKULL", "LION");
		var trigger = Scene.Make("trigger", island).AddComponent<ShowNavigationInfo>();
		// The four renderers that make up the navigation panel.
		var panel = new[] { "navigation_top", "navigation_bottom", "navigation_arrow", "ARROW_FOLLOW_DIRECTION" }.Select(p => Hud(p).renderer).ToArray();
		Assert.All(panel, r => Assert.False(r.enabled));
		Engine.Frame();
		Collider hull = Hull();
		Engine.Send(trigger, "OnTriggerEnter", hull);
		Assert.All(panel, r => Assert.True(r.enabled));
		// The top shows the waiting character and the bottom shows the island.
		Assert.Same(Logic().materialLion, panel[0].material);
		Assert.Same(Logic().materialSkull, panel[1].material);
		Assert.Same(island.transform.Find("reorientateArrowArea").gameObject, Arrow().lookAt);
		Engine.Send(trigger, "OnTriggerExit", hull);
		Assert.All(panel, r => Assert.False(r.enabled));
	}

	[Fact]
	public void AvatarShowsOnEnterHidesOnExitAndInAFire()
	{
		Level1();
		GameObject island = Island("ISLA CARRIBE group", "LION"), avatar = MainGameLogic.characterAvatarCaribe;
		var trigger = Scene.Make("trigger", island).AddComponent<ShowCharacterAvatar>();
		Scene.Shown("disk", avatar);
		Scene.Shown("Cylinder", avatar).renderer.enabled = false;
		Engine.Frame();
		Collider hull = Hull();
		Engine.Send(trigger, "OnTriggerEnter", hull);
		Assert.True(avatar.active && avatar.transform.Find("Cylinder").renderer.enabled);
		Assert.Same(MainGameLogic.materialLionStatic, avatar.transform.Find("disk").renderer.material);
		Engine.Send(trigger, "OnTriggerExit", hull);
		Assert.False(avatar.active);
		Engine.Send(trigger, "OnTriggerEnter", hull);
		// A fire hides the avatar even while the boat is still inside.
		MainGameLogic.thereIsFire = true;
		Engine.Frame();
		Assert.False(avatar.active);
	}

	[Fact]
	public void MapButtonSwapsCamerasAndArrowsFollowTheRays()
	{
		// A 16:10 screen, matching the Texture16_10 that the resize script is expected to pick.
		Screen.width = 1280;
		Screen.height = 800;
		Level1();
		Camera player = GameObject.Find("CameraCharacter").camera, map = Scene.Make("CameraMap", null, "Untagged", new Vector3(0, 100, 0)).AddComponent<Camera>();
		player.enabled = true;
		map.enabled = false;
		var mapScript = map.gameObject.AddComponent<Map>();
		mapScript.Arrow = Scene.Make("map arrow").transform;
		GameObject sea = Scene.Make("map sea", null, "Untagged", new Vector3(0, 50, 0));
		sea.layer = 31;
		sea.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		// The map arrow is expected at the sea's level, not on the cloud below the map camera.
		Scene.Solid("cloud", null, "Untagged", new Vector3(0, 20, 0), 10);
		var pointer = Scene.Make("pointer").AddComponent<pointToMap>();
		pointer.target = Scene.Make("target", null, "Untagged", new Vector3(0, 0, 50)).transform;
		pointer.arrow = Scene.Make("pointer arrow").transform;
		Scene.Make("Plane", null, "Untagged", new Vector3(0, 0, 20)).AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		var resize = Scene.Make("map texture").AddComponent<mapTextureResize>();
		resize.gameObject.AddComponent<GUITexture>();
		resize.Texture16_10 = new Texture();
		Engine.Frame();
		Near(new Vector3(0, 49.5f, 0), mapScript.Arrow.position);
		Assert.Equal(180, mapScript.Arrow.eulerAngles.y, 2);
		Near(new Vector3(0, 0, 25), pointer.arrow.position);
		Assert.Same(resize.Texture16_10, resize.guiTexture.texture);
		// Top-right screen point, which toggles between the map and player cameras.
		Click(1220, 40);
		Assert.True(map.enabled && !player.enabled);
		Click(1220, 40);
		Assert.True(player.enabled && !map.enabled);
	}

	[Fact]
	public void FireStartsAgainAfterADelivery()
	{
		// Builds without the first frame, so Start runs only once the dock and islands exist.
		Scene.Level1();
		foreach (string name in new[] { "VOLCANO 1", "ICELAND", "SKULL", "ISLA CARRIBE group" }) Scene.Make("CameraPlants", Island(name));
		GameObject octopus = Island("OCTOPUS"), plants = Scene.Make("CameraPlants", octopus);
		plants.AddComponent<Camera>().enabled = false;
		var plantsCamera = plants.AddComponent<CameraPlantsOctopus>();
		plantsCamera.camera3PV = GameObject.Find("CameraCharacter");
		plantsCamera.rotateAround = octopus;
		Scene.Make("PlantsMeshes", octopus);
		GameObject dock = Scene.Make("muelle", Scene.Make("muelle group", octopus));
		var trigger = dock.AddComponent<muelleColliderTrigger>();
		Scene.Make("CameraPuerto", dock).AddComponent<Camera>().enabled = false;
		Scene.Make("disk", Scene.Make("characters_sign", dock));
		Scene.Shown("Cylinder", dock.transform.Find("characters_sign").gameObject);
		GameObject pato = GameObject.Find("CaptainBoat/Pato");
		Scene.Make("BEAR", pato, "character").AddComponent<Animation>().AddClip("landing", 1);
		Scene.Make("bag", pato, "characterBag").AddComponent<Animation>().AddClip("take down", 1);
		GameObject.Find("CaptainBoat").transform.position = new Vector3(-12, 0, -8);
		MainGameLogic.onBoardCharacter = "BEAR";
		MainGameLogic.islandDestination = "OCTOPUS";
		Engine.Frame();
		Logic().initFire();
		// After 210 seconds, no fire has started yet in this setup.
		Engine.Frames(21, 10);
		Assert.False(MainGameLogic.thereIsFire);
		Engine.Send(trigger, "OnTriggerEnter", Hull());
		// Twenty seconds of docking: the bear lands on the dock and noFire is cleared.
		Engine.Frames(200, 0.1f);
		Assert.Same(dock.transform, GameObject.Find("BEAR").transform.parent);
		Assert.False(MainGameLogic.noFire);
		// Four hundred more seconds later, a fire is burning again.
		Engine.Frames(40, 10);
		Assert.True(MainGameLogic.thereIsFire);
	}
}
