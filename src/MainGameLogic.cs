/*
 * Drives a Unity boat game's navigation hints and its random fire events. Start must run first: it
 * caches the boat, the captain, the GUI script and the fire objects, copies the animal materials
 * into statics, and hides the avatars and fire effects. selectDestination picks a random island,
 * and setNavigationInfo then shows its material, the on-board character's material and a guide
 * arrow on the active camera's interface. initFire starts a self-rescheduling createFire loop that
 * lights one random fire and points the arrow at it. The static strings and flags are shared state
 * that other scripts can read and set.
 */
using UnityEngine;
 
[System.Serializable]
public class MainGameLogic : MonoBehaviour {
	
	public Material materialVolcano1;
	public Material materialSkull;
	public Material materialOctopus;
	public Material materialIceland;
	public Material materialCaribe;
	public Material materialFuego;
	public Material materialCannon;	
	public Material materialWaterCannon;
	
	public Material materialLion;
	public Material materialBear;
	public Material materialBunny;
	
	public static Material materialLionStatic;
	public static Material materialBearStatic;
	public static Material materialBunnyStatic;
	
	public static string islandOrigin;
	public static string islandDestination;
	
	public static string onBoardCharacter;

	GameObject mainBoat;
	GameObject captainPato;
	
	public static GameObject characterAvatarVolcano1;
	public static GameObject characterAvatarSkull;
	public static GameObject characterAvatarOctopus;
	public static GameObject characterAvatarIceland;
	public static GameObject characterAvatarCaribe;
	
	gUIlast scriptGUI;
	ArrowFollowDirection scriptArrowFollowDirection;
	waitFinishAnimation scriptwaitFinishAnimation;
	
	float fireSpawnTime = 210;
	public static bool thereIsFire;
	public static bool noFire;
	GameObject[] allFireObjects;
	
	/// <summary>
	/// Shuffles in place and returns the same array. Int Random.Range excludes its upper bound, so
	/// i + 1 gives r in 0..i.
	/// </summary>
	public static UnityScript.Lang.Array RandomizeArray(UnityScript.Lang.Array arr) 
	{
		for (int i = arr.length-1;i>0;i--)
		{
			int r = UnityEngine.Random.Range(0,i + 1);
			object tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
		return arr;
	}
	
	/// <summary>
	/// Searches every Transform under the captain, including the captain's own, and returns the
	/// first one with the tag; null if none matches.
	/// </summary>
	public virtual GameObject getChildrenPato(string tag) {
		Component[] all = captainPato.transform.GetComponentsInChildren(typeof(Transform));
		foreach (Transform child in all) {
			if (child.tag == tag) 
				return child.gameObject;
		}
		return null;
	}
	
	/// <summary>
	/// Keys are object names such as islandDestination or onBoardCharacter; any other name gives
	/// null.
	/// </summary>
	public virtual Material getMaterial(string objectName) {
		switch (objectName) 
		{
			case "VOLCANO 1":
				return materialVolcano1;
			
			case "SKULL":
				return materialSkull;
			
			case "OCTOPUS":
				return materialOctopus;
			
			case "ICELAND":
				return materialIceland;
			
			case "ISLA CARRIBE group":
				return materialCaribe;
			
			case "BEAR":
				return materialBear;
			
			case "BUNNY":
				return materialBunny;
			
			case "LION":
				return materialLion;
			
			case "FUEGO":
				return materialFuego;
			
			case "CANNON":
				return materialCannon;
				
			case "WATERCANNON":
				return materialWaterCannon;
				
			default:
				return null;
		}
	}
	
	public virtual void setNavigationInfo() {
		
		GameObject gameObjectCamera;
		Transform navigation_top;
		Transform navigation_bottom;
		Transform arrow;
		Transform arrowFollowDirection;
		
		
		gameObjectCamera = FindCamera();
		
		// Child paths under INTERFACE_Baked are fixed.
		if(FindCamera() != null) {
			navigation_top = gameObjectCamera.transform.Find("INTERFACE_Baked/navigation_top");
			navigation_bottom = gameObjectCamera.transform.Find("INTERFACE_Baked/navigation_bottom");
			arrow = gameObjectCamera.transform.Find("INTERFACE_Baked/navigation_arrow");
			arrowFollowDirection = gameObjectCamera.transform.Find("INTERFACE_Baked/ARROW_FOLLOW_DIRECTION");
			
			// Updates the hint only while the captain carries a child tagged "character".
			if(getChildrenPato("character") != null) {
				
				navigation_top.renderer.material = getMaterial(islandDestination);
				arrow.transform.localEulerAngles = new Vector3(0, 0, 90);
				
				navigation_bottom.renderer.material = getMaterial(onBoardCharacter);
				
				scriptArrowFollowDirection = (ArrowFollowDirection) arrowFollowDirection.GetComponent("ArrowFollowDirection");
				// The arrow targets the destination's reorientateArrowArea child, not the island
				// root.
				scriptArrowFollowDirection.lookAt = GameObject.Find(islandDestination).transform.Find("reorientateArrowArea").gameObject;
				arrowFollowDirection.renderer.enabled = true;	
			}
			
		}
	}
	
	
	/// <summary>
	/// Shuffles the islands so the first match is random. An island qualifies only if it has no
	/// character and is not islandOrigin. If none qualifies, islandDestination keeps its previous
	/// value.
	/// </summary>
	public virtual void selectDestination() {
		
		GameObject[] getTotalIslands;
		GameObject visitingIsland;
		
		getTotalIslands = GameObject.FindGameObjectsWithTag("gameIsland");

		getTotalIslands = RandomizeArray(getTotalIslands).ToBuiltin(typeof(GameObject)) as GameObject[];
		
		foreach(GameObject i in getTotalIslands) {
			visitingIsland = i;
			
			Debug.Log("island name: " + visitingIsland.name);
			
			if(hasCharacter(visitingIsland) != true && visitingIsland.name != islandOrigin) {
				
				islandDestination = visitingIsland.name;
				break;
			}
		}
		
	}
	
	/// <summary>
	/// GetComponentsInChildren also returns the island's own Transform, so a tagged island root
	/// counts too.
	/// </summary>
	public virtual bool hasCharacter(GameObject island) {
		Component[] all = island.transform.GetComponentsInChildren(typeof(Transform));
		foreach (Transform child in all) {
			if (child.tag == "character") {
				return true;
			}
		}
		return false;
	}
	
	public virtual void randomFire() {
		
	}
	
	
	/// <summary>
	/// Unlike setNavigationInfo, this always shows the fire material on top and the Caribe material
	/// on the bottom, and enables all three renderers. The arrow points at the fire object itself.
	/// </summary>
	public virtual void setNavigationInfoFire(string fireName) {
		
		GameObject gameObjectCamera = null;
		Transform navigation_top = null;
		Transform navigation_bottom = null;
		Transform arrow = null;
		Transform arrowFollowDirection = null;
		
		gameObjectCamera = FindCamera();
		
		if(FindCamera() != null) {
			
			navigation_top = gameObjectCamera.transform.Find("INTERFACE_Baked/navigation_top");
			navigation_bottom = gameObjectCamera.transform.Find("INTERFACE_Baked/navigation_bottom");
			arrow = gameObjectCamera.transform.Find("INTERFACE_Baked/navigation_arrow");
			arrowFollowDirection = gameObjectCamera.transform.Find("INTERFACE_Baked/ARROW_FOLLOW_DIRECTION");
			
			navigation_top.renderer.material = getMaterial("FUEGO");
			navigation_top.renderer.enabled = true;
			
			arrow.transform.localEulerAngles = new Vector3(0, 0, 90);
			arrow.renderer.enabled = true;
			
			navigation_bottom.renderer.material = getMaterial("ISLA CARRIBE group");
			navigation_bottom.renderer.enabled = true;
			
			scriptArrowFollowDirection = (ArrowFollowDirection) arrowFollowDirection.GetComponent("ArrowFollowDirection");
			scriptArrowFollowDirection.lookAt = GameObject.Find(fireName);
			arrowFollowDirection.renderer.enabled = true;	
		}
	}	
	
	/// <summary>
	/// Lights one fire only when noFire and thereIsFire are both false and nothing is on board. It
	/// then reschedules itself whether or not a fire was lit.
	/// </summary>
	public virtual void createFire() {
		
		Transform outerCore = null;
		Transform innerCore = null;
		Transform smoke = null;
		Transform big_fire = null;
		
		// The integer Random.Range excludes its upper bound, so fireIndex is 0..Length-1. With no
		// objects tagged Fire, the loop has nothing to light.
		int fireIndex = UnityEngine.Random.Range(0, allFireObjects.Length);
		int index = 0;
		
		if ( !noFire && !thereIsFire ) {
			if (onBoardCharacter == null || onBoardCharacter == string.Empty) {
				foreach (GameObject f in allFireObjects) {
					if (index == fireIndex) {
						Debug.Log("Random Fire: " + f.name);
						// Set before the effects start, so later calls skip lighting until
						// something clears the flag.
						thereIsFire = true;
						
						outerCore = f.transform.FindChild("OuterCore");
						innerCore = f.transform.FindChild("InnerCore");
						smoke = f.transform.FindChild("smoke");
						big_fire = f.transform.FindChild("Big_Fire");
						
						outerCore.particleEmitter.emit = true;
						innerCore.particleEmitter.emit = true;
						smoke.particleEmitter.emit = true;
						// Re-enables the Big_Fire child that Start deactivated.
						big_fire.gameObject.SetActive(true);
						
						setNavigationInfoFire(f.name);
						break;
					}
					index ++;
				}
			}
		}
		
		// The delay doubles and wraps to 60 once it passes 580. From 210 it goes: 210 (initFire),
		// 420, then 840 becomes 60, then 120, 240, 480, and 960 becomes 60 again.
		fireSpawnTime *= 2;
		
		if ( fireSpawnTime > 580 )
			fireSpawnTime = 60;
		
		Invoke("createFire",fireSpawnTime);
	}
	
	public virtual void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		mainBoat = GameObject.FindWithTag("CaptainBoat");
		captainPato = GameObject.FindWithTag("Pato");
		
		// FindCamera relies on this being set to choose between the two cameras.
		scriptGUI = (gUIlast) mainBoat.GetComponent("gUIlast");
		
		scriptwaitFinishAnimation = (waitFinishAnimation) GameObject.Find("isla_faro_v6").GetComponent("waitFinishAnimation");
		
		// Static copies let code without an inspector reference reach these materials.
		materialLionStatic = materialLion;
		materialBearStatic = materialBear;
		materialBunnyStatic = materialBunny;
		
		// FindGameObjectWithTag finds only active objects, so each avatar is looked up while still
		// active and then hidden. The static reference is the only way to reactivate it later.
		characterAvatarVolcano1 = GameObject.FindGameObjectWithTag("characterAvatarVolcano1");
		characterAvatarVolcano1.SetActive(false);
		
		characterAvatarSkull = GameObject.FindGameObjectWithTag("characterAvatarSkull");
		characterAvatarSkull.SetActive(false);
		
		characterAvatarOctopus = GameObject.FindGameObjectWithTag("characterAvatarOctopus");
		characterAvatarOctopus.SetActive(false);
		
		characterAvatarIceland = GameObject.FindGameObjectWithTag("characterAvatarIceland");
		characterAvatarIceland.SetActive(false);
		
		characterAvatarCaribe = GameObject.FindGameObjectWithTag("characterAvatarCaribe");
		characterAvatarCaribe.SetActive(false);
		
		// Arrow Generatio fire
		GameObject directionChangeToFire = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		// Keeps the guide arrow hidden until a navigation method enables it.
		directionChangeToFire.renderer.enabled = false;
		
		// Cached once here, so fires added to the scene later are never chosen by createFire.
		allFireObjects = GameObject.FindGameObjectsWithTag("Fire");
		
		foreach (GameObject f in allFireObjects) {
			Transform f_big_Fire = f.transform.FindChild("Big_Fire");
			f_big_Fire.gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Starts the fire loop; call it after Start so allFireObjects is filled.
	/// </summary>
	public virtual void initFire() {
		Invoke("createFire",fireSpawnTime);	
	}
	
	public virtual void Update () {
		// Escape also maps to the Android back button.
		if (Input.GetKeyDown ("escape"))
			Application.Quit();
	}
	
	public virtual GameObject FindCamera() {
		
		GameObject theCamera = null;
		
		// Uses the character camera before Start has set scriptGUI, or in the "3PV" view. If that
		// camera is not found, it falls back to the boat camera.
		if (scriptGUI == null || gUIlast.cameraView == "3PV")
			theCamera = GameObject.FindWithTag("timone_camera_character");
		else
			theCamera = GameObject.FindWithTag("camera_boat");
			
		if (theCamera == null)
			theCamera = GameObject.FindWithTag("camera_boat");
		
		return theCamera;
	}
	
}
