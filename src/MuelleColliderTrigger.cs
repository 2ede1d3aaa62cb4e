/*
 * Runs the docking sequence at a pier. When the captain's boat enters the trigger from the proper
 * side, rendering switches to an orbiting pier camera and the boat glides to a berth point and
 * turns to face the pier. Then either a boarding clip plays and the character is reparented onto
 * "Pato" (goOnboard), or a landing clip plays and it is reparented back to the pier (goOffBoard).
 * OnTriggerEnter sets the flags, and Update advances the steps frame by frame, each waiting for
 * the character's animation to stop. Ending a sequence restores the main camera, GUI, boat physics
 * and interface objects.
 */
using UnityEngine;
[System.Serializable]
public class muelleColliderTrigger : MonoBehaviour
{
	
	private GameObject captainBoat;
	private GameObject captainPato;
	private GameObject character;
	private GameObject characterBag;
	private GameObject mainGameLogic;
	private GameObject cameraPuerto;
	
	/// <summary>
	/// True while the pier camera orbits; startCameraSequence sets it and stopCameraSequence clears
	/// it.
	/// </summary>
	private bool animationCameraPuerto;
	/// <summary>
	/// The pier camera's local pose, saved when the sequence starts so stopCameraSequence can
	/// restore it.
	/// </summary>
	private Vector3 cameraPuertoPosition;
	private Quaternion cameraPuertoRotation;
	
	private CannonScript scriptCannonScript;
	private DragRigidbody scriptDragRigidBody;
	private iterateVertexs scriptIterateVertexs;
	private gUIlast scriptGUIlast;
	private MainGameLogic scriptMainGameLogic;
	
	/// <summary>
	/// Update steps: atracandoPuerto moves the boat to the berth, then orientatePato turns it;
	/// landed marks the character as set down on the pier and stops the docking steps.
	/// </summary>
	private bool atracandoPuerto;
	private bool landed;
	private bool orientatePato;
	private bool stopped;
	
	private bool atracandoPuerto2;
	private bool orientatePato2;
	private bool stopped2;
	
	/// <summary>
	/// Mark which clip has started: boarding, landing, and the closing "standing END" clip.
	/// </summary>
	private bool animationPlayed;
	private bool animationPlayed2;
	private bool animationPlayed3;
	/// <summary>
	/// makeThemOnboard is set by goOnboard and keeps Update from rerunning the docking steps after
	/// boarding.
	/// </summary>
	private bool makeThemOnboard;
	private bool themOnBoard;
	
	private float nextActionTime = 0.0f;
	private float period = 15.0f;
	
	/// <summary>
	/// Layer-8 objects gathered in Start; hidden while docking and shown again when the sequence
	/// ends.
	/// </summary>
	private GameObject[] interfaceObjects;
	
	private CameraPlantsVolcano scriptCameraPlantsVolcano;
	private CameraPlantsOctopus scriptCameraPlantsOctopus;
	private CameraPlantsIceland scriptCameraPlantsIceland;
	private CameraPlantsSkull scriptCameraPlantsSkull;
	private CameraPlantsCaribe scriptCameraPlantsCaribe;
	
	
	/// <summary>
	/// Turns off the renderer of every object carrying the tag; used to hide navigation markers.
	/// </summary>
	public virtual void disableNavigationInfo (string tag)
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag (tag);
		for (var i = 0; i < gameObjects.Length; i++) {
			if (gameObjects[i].tag == tag) {
				gameObjects [i].renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Returns the first object carrying the tag, this object included, or null.
	/// GetComponentsInChildren skips inactive children by default.
	/// </summary>
	public virtual GameObject getChildren (string tag)
	{
		Transform[] children = GetComponentsInChildren<Transform> ();
        for (var i = 0; i < children.Length; i++) {
			if (children[i].tag == tag) {
				return children[i].gameObject;
			}
		}
		return null;
	}

    /// <summary>
    /// Same search under Pato, used once the character has been reparented there.
    /// </summary>
    public virtual GameObject getChildrenPato (string tag)
    {
        Transform[] children = captainPato.GetComponentsInChildren<Transform>();
        for (var i = 0; i < children.Length; i++)
        {
            if (children[i].tag == tag)
            {
                return children[i].gameObject;
            }
        }
        return null;
    }
	
	/// <summary>
	/// Same search as getChildrenPato; a non-null result means the character is aboard.
	/// </summary>
	public virtual GameObject isBoatChildren (string tag)
	{
		Transform[] children = captainPato.GetComponentsInChildren<Transform> ();
		for (var i = 0; i < children.Length; i++) {
			if (children[i].tag == tag) {
				return children[i].gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Scans every active GameObject in the scene. Returns null rather than an empty array when
	/// nothing matches, and the interface helpers check for that.
	/// </summary>
	public virtual GameObject[] FindGameObjectsWithLayer (int layer)
	{
		GameObject[] goArray = (GameObject[]) FindObjectsOfType (typeof(GameObject));
		var goList = new System.Collections.Generic.List<GameObject> ();
		for (int i = 0; i < goArray.Length; i++) {
			if (goArray [i].layer == layer) {
				goList.Add (goArray [i]);
			}
		}
		if (goList.Count == 0) {
			return null;
		}
		return goList.ToArray ();
	}
	
	public virtual void disableInterfaceObjects ()
	{
		if (interfaceObjects != null) {
			for (int i = 0; i < interfaceObjects.Length; i++) {
				interfaceObjects [i].SetActive (false);
			}
		}
	}
	
	public virtual void enableInterfaceObjects ()
	{
		if (interfaceObjects != null) {
			for (int i = 0; i < interfaceObjects.Length; i++) {
				interfaceObjects [i].SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Hides the direction arrow, found by its object name.
	/// </summary>
	public virtual void disableDirectionArrow ()
	{
		GameObject directionArrow = null;
		directionArrow = GameObject.Find ("ARROW_FOLLOW_DIRECTION");
		directionArrow.renderer.enabled = false;
	}
	
	/// <summary>
	/// Caches the boat, Pato and game-logic objects by tag, and the plant camera script of each
	/// island by object name. The character and bag are searched under this pier, so they stay null
	/// here when no character waits at it.
	/// </summary>
	public virtual void Start ()
	{
        captainBoat = GameObject.FindWithTag("CaptainBoat");
        captainPato = GameObject.FindWithTag("Pato");
        mainGameLogic = GameObject.FindWithTag("mainGameScript");

        character = getChildren("character");
        characterBag = getChildren("characterBag");

		
		scriptGUIlast = (gUIlast)captainBoat.GetComponent ("gUIlast");
		scriptCannonScript = (CannonScript)captainBoat.GetComponent ("CannonScript");
		scriptMainGameLogic = (MainGameLogic)mainGameLogic.GetComponent ("MainGameLogic");
		scriptDragRigidBody = (DragRigidbody)mainGameLogic.GetComponent ("DragRigidbody");
		
		
		scriptCameraPlantsVolcano = (CameraPlantsVolcano)GameObject.Find ("VOLCANO 1").transform.Find ("CameraPlants").GetComponent ("CameraPlantsVolcano");
		scriptCameraPlantsOctopus = (CameraPlantsOctopus)GameObject.Find ("OCTOPUS").transform.Find ("CameraPlants").GetComponent ("CameraPlantsOctopus");
		scriptCameraPlantsIceland = (CameraPlantsIceland)GameObject.Find ("ICELAND").transform.Find ("CameraPlants").GetComponent ("CameraPlantsIceland");
		scriptCameraPlantsSkull = (CameraPlantsSkull)GameObject.Find ("SKULL").transform.Find ("CameraPlants").GetComponent ("CameraPlantsSkull");
		scriptCameraPlantsCaribe = (CameraPlantsCaribe)GameObject.Find ("ISLA CARRIBE group").transform.Find ("CameraPlants").GetComponent ("CameraPlantsCaribe");
		
		landed = false;
		atracandoPuerto = false;
		orientatePato = false;
		stopped = false;
		
		atracandoPuerto2 = false;
		orientatePato2 = false;
		stopped2 = false;
		
		
		animationPlayed = false;
		animationPlayed2 = false;
		makeThemOnboard = false;
		themOnBoard = false;
		
		interfaceObjects = FindGameObjectsWithLayer (8);
		
	}
	
	
	/// <summary>
	/// Rounds to one decimal despite the name: 3.14 → 31.4 → 31 → 3.1. Arrival therefore counts
	/// once positions agree to the nearest tenth.
	/// </summary>
	public virtual float roundToTwo2 (float num)
	{
		return (Mathf.Round (num * 10) / 10);
	}
	
	
	/// <summary>
	/// Finishes boarding. It reparents the character and bag under Pato, restores boat physics and
	/// the GUI, records the origin island and character name in MainGameLogic, and returns to the
	/// main camera in third-person view. It then lets MainGameLogic choose a destination. Setting
	/// makeThemOnboard ends the docking steps in Update.
	/// </summary>
	public virtual void goOnboard ()
	{
		themOnBoard = false;
		makeThemOnboard = true;
		
		
		
		character.transform.parent = captainPato.transform;		
		characterBag.transform.parent = captainPato.transform;
		captainBoat.rigidbody.isKinematic = false;
		captainBoat.rigidbody.WakeUp ();
        captainPato.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        scriptGUIlast.enabled = true;
		
		
		// The pier sits two levels below the island object, whose name identifies the island.
		MainGameLogic.islandOrigin = this.transform.parent.transform.parent.gameObject.name;
		MainGameLogic.onBoardCharacter = character.gameObject.name;
		
		
		stopCameraSequence ();
		enableInterfaceObjects ();
		scriptGUIlast.set3PView ();
		
		
		
		// The cannon interface stays hidden unless the cannon is open.
		if (!CannonScript.cannonOpened) {
			scriptDragRigidBody.deactiveCannonInterface ();
		}
		
		
		scriptMainGameLogic.selectDestination ();
		scriptMainGameLogic.setNavigationInfo ();
		
		
		GameObject cloche = GameObject.FindWithTag ("cloche_camera");
		if (cloche != null) {
			// Resets only the bell's local height, keeping its x and z.
			cloche.transform.localPosition = new Vector3 (cloche.transform.localPosition.x, -0.415f, cloche.transform.localPosition.z);
		}
	}
	
	
	
	/// <summary>
	/// Finishes landing. It reparents the character and bag back under this pier, clears the
	/// onboard character, restores physics and the GUI, and grows plants from the bag's texture. It
	/// also starts the matching island's plant camera. Setting landed keeps Update from repeating
	/// this and lets "standing END" play.
	/// </summary>
	public virtual void goOffBoard ()
	{
		
		themOnBoard = true;
		landed = true;
		
		
		character.transform.parent = transform;	
		characterBag.transform.parent = transform;
		MainGameLogic.onBoardCharacter = null;
		captainBoat.rigidbody.isKinematic = false;
		captainBoat.rigidbody.WakeUp ();
        captainPato.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        scriptGUIlast.enabled = true;
		
		stopCameraSequence ();
		
		generatePlant ();
		
		// An island whose name is not listed starts no plant camera.
		if (this.transform.parent.transform.parent != null) {
			
			string islandDestinationName = this.transform.parent.transform.parent.name;
			
			//Plantas generadas por los childrens de Cameraplant dependiendo de la isla.
			if (islandDestinationName == "VOLCANO 1") {
				scriptCameraPlantsVolcano.activeCamera ();
			} else if (islandDestinationName == "OCTOPUS") {
				scriptCameraPlantsOctopus.activeCamera ();
			} else if (islandDestinationName == "ICELAND") {
				scriptCameraPlantsIceland.activeCamera ();
			} else if (islandDestinationName == "SKULL") {
				scriptCameraPlantsSkull.activeCamera ();
			} else if (islandDestinationName == "ISLA CARRIBE group") {
				scriptCameraPlantsCaribe.activeCamera ();
			}
		}
		
		// The interface, view and markers are restored by goOffBoard2, which Invoke calls by name
		// 9 seconds later.
		Invoke ("goOffBoard2", 9);
		
	}
	
	/// <summary>
	/// Restores the interface and third-person view, hides the navigation markers and direction
	/// arrow, and clears the noFire flag set when docking began.
	/// </summary>
	public virtual void goOffBoard2 ()
	{
		
		enableInterfaceObjects ();
		scriptGUIlast.set3PView ();
		
		if (!CannonScript.cannonOpened) {
			scriptDragRigidBody.deactiveCannonInterface ();
		}
		
		
		disableNavigationInfo ("navigation_info");
		disableDirectionArrow ();
		
		MainGameLogic.noFire = false;
		
		
		GameObject cloche = GameObject.FindWithTag ("cloche_camera");
		if (cloche != null) {
			cloche.transform.localPosition = new Vector3 (cloche.transform.localPosition.x, -0.415f, cloche.transform.localPosition.z);
		}
	}
	
	
	
	/// <summary>
	/// Only ICELAND sets hasFruit. For each of mesh1 to mesh3 under the island's "PlantsMeshes"
	/// that has an iterateVertexs script, passes the bag strawberry texture's name and that flag to
	/// populateVertexs1.
	/// </summary>
	public virtual void generatePlant ()
	{
		bool hasFruit = false;
		hasFruit = this.transform.parent.transform.parent.name == "ICELAND";
		
		Transform mesh1 = this.transform.parent.transform.parent.transform.Find ("PlantsMeshes").transform.Find ("mesh1");
		if (mesh1 != null) {
			scriptIterateVertexs = (iterateVertexs)mesh1.GetComponent ("iterateVertexs");
			if (scriptIterateVertexs != null && characterBag != null) {
				scriptIterateVertexs.populateVertexs1 (characterBag.transform.Find ("Bag null.1/Bag_strawberry").renderer.material.mainTexture.name, hasFruit);
			}
		}
		
		Transform mesh2 = this.transform.parent.transform.parent.transform.Find ("PlantsMeshes").transform.Find ("mesh2");
		if (mesh2 != null) {
			scriptIterateVertexs = (iterateVertexs)mesh2.GetComponent ("iterateVertexs");
			if (scriptIterateVertexs != null && characterBag != null) {
				scriptIterateVertexs.populateVertexs1 (characterBag.transform.Find ("Bag null.1/Bag_strawberry").renderer.material.mainTexture.name, hasFruit);
			}
		}
		
		Transform mesh3 = this.transform.parent.transform.parent.transform.Find ("PlantsMeshes").transform.Find ("mesh3");
		if (mesh3 != null) {
			scriptIterateVertexs = (iterateVertexs)mesh3.GetComponent ("iterateVertexs");
			if (scriptIterateVertexs != null && characterBag != null) {
				scriptIterateVertexs.populateVertexs1 (characterBag.transform.Find ("Bag null.1/Bag_strawberry").renderer.material.mainTexture.name, hasFruit);
			}
		}
		
	}
	
	
	public virtual void Update ()
	{
		
		if (animationCameraPuerto) {
			// Orbits the pier camera around the pier's position about world up at 5 degrees per
			// second.
			cameraPuerto.transform.RotateAround (transform.position, Vector3.up, (5 * Time.deltaTime));
		}
		
		
		Vector3 localVelocity = captainBoat.transform.InverseTransformDirection (captainBoat.rigidbody.velocity);
		
		Quaternion fixedPlatformRotation;
		// stopped is forced true every frame, so the berth move below depends only on
		// atracandoPuerto.
		stopped = true;
		stopped2 = true;
		
		fixedPlatformRotation = transform.rotation;
		
		
		// Boarding ends when the clip started by the orientation step stops playing. goOnboard
		// runs once, because it sets makeThemOnboard.
		if (!makeThemOnboard && !landed && animationPlayed) {
			if (character != null) {
				if (!character.animation.isPlaying) {
					goOnboard ();
				}
			}
		}
		
		// Landing ends the same way; goOffBoard sets landed, so it does not repeat.
		if (!landed && animationPlayed2) {
			if (character != null) {
				if (!character.animation.isPlaying) {
					goOffBoard ();
				}
			}
		}
		
		// After landing, once the character is idle, "standing END" plays a single time.
		if (!animationPlayed3 && landed && !character.animation.isPlaying) {
			character.animation.Play ("standing END");
			animationPlayed3 = true;
		}
		
		
		// The docking steps run only before boarding completes and before landing.
		if (!makeThemOnboard && !landed) {
			//if atracando a puerto
			if (stopped && atracandoPuerto) {
				Vector3 destino;
				
				destino = new Vector3 ();
				// The berth point is 3.5 units along the pier's local x and 8 back along its local
				// z. It is kept at the boat's own height so the move stays horizontal.
				destino = this.transform.TransformPoint (new Vector3 (3.5f, 0, -8));
				destino = new Vector3 (destino.x, captainBoat.transform.position.y, destino.z);
				
				// The boat moves at 3 units per second. It has arrived when x and z both match at
				// one decimal, e.g. 12.34 and 12.31 both give 12.3; orientation then begins.
				float velocidad = 3.0f * Time.deltaTime;
				captainBoat.transform.position = Vector3.MoveTowards (captainBoat.transform.position, destino, velocidad);
				
				if (roundToTwo2 (destino.x) == roundToTwo2 (captainBoat.transform.position.x)) {
					if (roundToTwo2 (destino.z) == roundToTwo2 (captainBoat.transform.position.z)) {
						orientatePato = true;
						atracandoPuerto = false;
					}
				}
				
				
				//rotacion final
			} else if (orientatePato) {
				// The boat is made kinematic so physics does not fight the Slerp. Boat and Pato
				// ease toward facing opposite the pier's right axis by a fraction of
				// Time.deltaTime per frame.
				scriptGUIlast.enabled = false;
				disableInterfaceObjects ();
				captainBoat.rigidbody.isKinematic = true;
				captainBoat.transform.rotation = Quaternion.Slerp (captainBoat.transform.rotation, Quaternion.LookRotation (-transform.right), 1 * Time.deltaTime);
				captainPato.transform.rotation = Quaternion.Slerp (captainPato.transform.rotation, Quaternion.LookRotation (-transform.right), 1 * Time.deltaTime);
				
				// If the character is not aboard, boarding begins; otherwise the landing branch
				// runs. Each clip pair starts once, after any clip already playing ends.
				if (isBoatChildren ("character") == null && !landed) {
					
					if (!animationPlayed) {
						if (!character.animation.isPlaying) {
							disableNavigationInfo ("navigation_info");
							character.animation.Play ("boarding");
							characterBag.animation.Play ("take up");
							animationPlayed = true;
						}
					}
					
					
					
					
				} else {
					// The character is aboard, so the character and bag are re-fetched from Pato.
					// Resetting animationPlayed3 lets "standing END" play after landing.
					character = getChildrenPato ("character");
					characterBag = getChildrenPato ("characterBag");
					
					if (!animationPlayed2) {
						if (!character.animation.isPlaying) {
							character.animation.Play ("landing");
							characterBag.animation.Play ("take down");
							animationPlayed2 = true;
							animationPlayed3 = false;
							atracandoPuerto = false;
							
						}
					}
				}
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Saves the pier camera's local pose, hides the character sign parts, and switches rendering
	/// from the main camera to the pier camera. It also starts the orbit in Update.
	/// </summary>
	public virtual void startCameraSequence (GameObject cameraObject)
	{
		scriptGUIlast.set3PView ();
		cameraPuerto = cameraObject;
		cameraPuertoPosition = cameraObject.transform.localPosition;
		cameraPuertoRotation = cameraObject.transform.localRotation;
		GameObject ourMainCamera = FindCamera ();
		transform.Find ("characters_sign/disk").gameObject.SetActive (false);
		transform.Find ("characters_sign/Cylinder").gameObject.renderer.enabled = false;
		((Camera)ourMainCamera.GetComponent (typeof(Camera))).enabled = false;
		((Camera)cameraPuerto.GetComponent (typeof(Camera))).enabled = true;
		animationCameraPuerto = true;
	}
	
	
	
	
	
	/// <summary>
	/// Reverses startCameraSequence and needs it to have run first, since cameraPuerto is only set
	/// there.
	/// </summary>
	public virtual void stopCameraSequence ()
	{
		GameObject ourMainCamera = FindCamera ();
		animationCameraPuerto = false;
		((Camera)cameraPuerto.GetComponent (typeof(Camera))).enabled = false;
		((Camera)ourMainCamera.GetComponent (typeof(Camera))).enabled = true;
		cameraPuerto.transform.localPosition = cameraPuertoPosition;
		cameraPuerto.transform.localRotation = cameraPuertoRotation;
	}
	
	
	
	
	
    /// <summary>
    /// Reacts only to colliders whose parent is tagged "CaptainBoat" while MainGameLogic reports no
    /// fire.
    /// </summary>
    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider != null)
        {
            if (collider.transform.parent != null)
            {
                if (collider.transform.parent.gameObject.tag == "CaptainBoat" && MainGameLogic.thereIsFire == false)
                {
                    // && binds tighter than ||. Docking starts either when the character is not
                    // aboard and waits at this pier, or when it is aboard and this island is the
                    // chosen destination.
                    if (isBoatChildren("character") == null && getChildren("character") != null || isBoatChildren("character") != null && MainGameLogic.islandDestination == this.transform.parent.transform.parent.name)
                    {
                        Vector3 boatLocalPos = this.transform.InverseTransformPoint(collider.gameObject.transform.position);
                        // The boat's position is taken in the pier's local space. Only an approach
                        // with local x below -10 counts; any other side just logs a message.
                        if (boatLocalPos.x < -10)
                        {
                            Debug.Log("Puerto");
							
							MainGameLogic.noFire = true; 
							
							startCameraSequence(transform.Find("CameraPuerto").gameObject);
                            
							captainPato.rigidbody.constraints = RigidbodyConstraints.None;
							
							landed = false;
							
							gUIlast.currentVelocity = "Stop";
							
							// All step flags are reset, so the new sequence starts with the berth
							// move whatever ran before.
							atracandoPuerto = true;
							orientatePato = false;
							atracandoPuerto2 = true;
							orientatePato2 = false;
							themOnBoard = false;
							makeThemOnboard = false;
							animationPlayed = false;
							animationPlayed2 = false;
							stopped = false;
							stopped2 = false;
						}
						else {
							Debug.Log("Wrong Direction");
						}
					}
				}
			}
		}
		
		
	}
	
	
	
	
	
	
	/// <summary>
	/// Picks the character camera in "3PV" view or with no GUI script, else the boat camera,
	/// falling back to the boat camera. Returns the GameObject, not the Camera.
	/// </summary>
	public virtual GameObject FindCamera ()
	{
		GameObject findCamera = null;
		if (scriptGUIlast == null || gUIlast.cameraView == "3PV") {
			findCamera = GameObject.FindWithTag ("timone_camera_character");
		} else {
			findCamera = GameObject.FindWithTag ("camera_boat");
		}
		
		if (findCamera == null) {
			findCamera = GameObject.FindWithTag ("camera_boat");
		}
		return findCamera;
	}

    public virtual void Main()
    {
    }
	
}
