// The host's part: the levels are not shipped, so they are built here in code, with the objects,
// names and tags that the scripts look up. The example and the tests both use it.
using UnityEngine;

public static class Scene
{
	public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", Vector3 position = default)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>A visible object: a renderer.</summary>
	public static GameObject Shown(string name, GameObject parent = null, string tag = "Untagged", Vector3 position = default)
	{
		GameObject g = Make(name, parent, tag, position);
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>An object that a camera's ray can hit: a box collider and a rigidbody.</summary>
	public static GameObject Solid(string name, GameObject parent, string tag, Vector3 position, float size = 0.05f)
	{
		GameObject g = Shown(name, parent, tag, position);
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		g.AddComponent<Rigidbody>();
		return g;
	}

	public static Material Material(string name) => new Material { name = name };

	/// <summary>Level 0: the boot object.</summary>
	public static void Boot() => Make("Boot").AddComponent<LoadGame>();

	/// <summary>Level 1, the main scene, with every object that the start-up scripts look up.</summary>
	public static void Level1()
	{
		GameObject scripts = Make("MainGameScripts", null, "mainGameScript");
		MainGameLogic logic = scripts.AddComponent<MainGameLogic>();
		logic.materialVolcano1 = Material("VOLCANO 1"); logic.materialSkull = Material("SKULL");
		logic.materialOctopus = Material("OCTOPUS"); logic.materialIceland = Material("ICELAND");
		logic.materialCaribe = Material("ISLA CARRIBE group"); logic.materialFuego = Material("FUEGO");
		logic.materialCannon = Material("CANNON"); logic.materialWaterCannon = Material("WATERCANNON");
		logic.materialLion = Material("LION"); logic.materialBear = Material("BEAR"); logic.materialBunny = Material("BUNNY");
		scripts.AddComponent<DragRigidbody>();

		GameObject intro = Make("CameraInicial", null, "Untagged", new Vector3(0, 30, -60));
		intro.AddComponent<Camera>();
		GameObject character = PlayerCamera("CameraCharacter", "timone_camera_character", "", "cloche_camera", "timone_camera");
		character.camera.enabled = false;
		PlayerCamera("CameraBoat-last", "camera_boat", "INTERFACE_Baked/", "boat_cloche", "timone_camera2");

		// The fires start before the boat's scripts hide the boat camera and the cannon interface,
		// whose fire buttons their triggers look up.
		for (int i = 1; i <= 2; i++)
		{
			GameObject fire = Make("Fire" + i, null, "Fire", new Vector3(60 * i, 0, 0));
			// At the strength that FireColliderTrigger restores once a fire is put out.
			foreach (string part in new[] { "OuterCore", "InnerCore", "smoke" })
			{
				ParticleEmitter emitter = Make(part, fire).AddComponent<ParticleEmitter>();
				emitter.minEmission = emitter.maxEmission = part == "smoke" ? 200 : 60;
			}
			Shown("Big_Fire", fire).AddComponent<ParticleSystem>().maxParticles = 3000;
			fire.AddComponent<FireColliderTrigger>();
		}

		GameObject boat = Make("CaptainBoat", null, "CaptainBoat");
		boat.AddComponent<Rigidbody>();
		boat.AddComponent<gUIlast>();
		boat.AddComponent<CannonScript>();
		Shown("boat_captain", boat, "boat_captain");
		Shown("boat_timone", boat, "boat_timone");
		GameObject pato = Make("Pato", boat, "Pato");
		pato.AddComponent<Rigidbody>().isKinematic = true;

		GameObject faro = Make("isla_faro_v6", null, "Untagged", new Vector3(0, 0, 40));
		faro.AddComponent<Animation>().AddClip("Take 001", 2);
		faro.AddComponent<PlayAnimationFaro>();
		var wait = faro.AddComponent<waitFinishAnimation>();
		wait.cameraInicial = intro;
		wait.camera3PV = character;
		faro.AddComponent<WebViewBraneNiaParents>();
		GameObject body = Make("BOAT MAIN BODY", Make("BOAT MAIN", faro));
		GameObject cabin = Make("CABIN OPEN_CLOSE", body);
		GameObject port1 = Make("PORT 1", cabin), port2 = Make("PORT 2", cabin);
		Shown("PORT", port1, "Untagged", new Vector3(-1, 0, 0));
		Make("tornillo", port1, "Untagged", new Vector3(-1.5f, 0, 0)).transform.localEulerAngles = new Vector3(270, 0, 0);
		Shown("PORT.2", port2, "Untagged", new Vector3(1, 0, 0));
		Make("tornillo.2", port2, "Untagged", new Vector3(1.5f, 0, 0)).transform.localEulerAngles = new Vector3(270, 0, 0);
		GameObject cannon = Make("cannon", Make("BOAT_MAIN_TOP_RED", body), "Untagged", new Vector3(0, -0.5f, 0));
		GameObject gun = Make("CANNON OBJECTOS", cannon);
		gun.transform.localEulerAngles = new Vector3(0, 0, 80);
		GameObject ball = Shown("CannonBall", gun, "CannonBall", new Vector3(0, 0.6f, 0));
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<CannonBallGrower>();
		Shown("Bag_strawberry_faro_inicial");
		Make("WaterCannonFontane", boat).AddComponent<ParticleEmitter>();

		string[] avatars = { "Volcano1", "Skull", "Octopus", "Iceland", "Caribe" };
		foreach (string avatar in avatars) Shown("avatar " + avatar, null, "characterAvatar" + avatar);
		for (int i = 1; i <= 15; i++) Shown("object count " + i, boat);
	}

	/// <summary>A player camera with its HUD (navigation panel, follow arrow), throttle lever, wheel, touch buttons
	/// and cannon interface.</summary>
	static GameObject PlayerCamera(string name, string tag, string wheelPath, string leverTag, string wheelTag)
	{
		GameObject camera = Make(name, null, tag, new Vector3(0, 5, -20));
		camera.AddComponent<Camera>();
		camera.AddComponent<steeringWheelMouse>();
		GameObject hud = Make("INTERFACE_Baked", camera);
		foreach (string part in new[] { "navigation_top", "navigation_bottom", "navigation_arrow" }) Shown(part, hud, "navigation_info").renderer.enabled = false;
		Shown("ARROW_FOLLOW_DIRECTION", hud).AddComponent<ArrowFollowDirection>();
		GameObject wheel = Make("timon_centrado", wheelPath == "" ? camera : hud);
		Shown("centro TIMONE", wheel);
		Solid("TIMONE", wheel, wheelTag, new Vector3(0, -0.35f, 1));
		Solid("cloche", camera, leverTag, new Vector3(0.5f, -0.37f, 1));
		Shown("button_control_A", camera);
		Shown("button_control_B", camera);
		Solid("button_view", camera, "button_view", new Vector3(-0.6f, 0.3f, 1));
		Solid("button_accelerometer", camera, "button_accelerometer", new Vector3(-0.6f, 0.1f, 1));
		Solid("button_cannon", camera, "button_cannon", new Vector3(-0.6f, -0.1f, 1));
		// The parts that serve an open cannon carry cannon_interface: DragRigidbody shows and hides them.
		GameObject cannonInterface = Make("interface_cannon", camera);
		GameObject force = Make("Cannon force group", cannonInterface, "cannon_interface");
		for (int i = 1; i <= 6; i++) Shown("Cannon force " + i, force).renderer.enabled = false;
		Solid("button_fire", Make("button cannon fire group", cannonInterface, "cannon_interface"), "button_fire", new Vector3(0.6f, -0.1f, 1));
		Solid("cloche_cannon", Make("cannon lever", cannonInterface, "cannon_interface"), "cloche_cannon", new Vector3(0.6f, 0.2f, 1));
		Shown("button cannon open", Make("button cannon open group", cannonInterface));
		return camera;
	}
}
