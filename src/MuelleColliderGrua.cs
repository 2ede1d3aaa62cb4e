/*
 * Runs a pier docking sequence for the boat: entering the trigger from the right side starts a
 * port camera orbit, and Update then pulls the boat to a berth point and turns it to face the
 * pier. The hull doors then open, the crane plays "Leave Box" to reload the cannon and re-texture
 * a bag, the doors close, and goOnboard hands control back. Progress is tracked in boolean fields
 * read each frame, and in the static door flags, which other scripts can also read. The crane
 * stays null until OnTriggerEnter picks one, so the crane branches of Update do nothing before
 * that.
 */
using UnityEngine;

[System.Serializable]
public class MuelleColliderGrua : MonoBehaviour {

	private GameObject captainBoat;
	private GameObject captainPato;
	private GameObject character;
	private GameObject characterBag;
	private GameObject mainGameLogic;
	
	//CameraPuerto variables
	private GameObject cameraPuerto;
	private bool animationCameraPuerto;
	private Vector3 cameraPuertoPosition;
	private Quaternion cameraPuertoRotation;
	
	/// <summary>
	/// Door state shared through statics: opening and closing are set while a door is moving, and
	/// opened only once the right door finishes.
	/// </summary>
	public static bool cannonOpened;
	public static bool cannonOpening, cannonClosing;
	private GameObject puertaLeft;
	private GameObject tornilloLeft;
	private GameObject puertaRight;
	private GameObject tornilloRight;
	private bool gruaAnimPlayed;
	private GameObject grua;
	
	private gUIlast scriptGUIlast;
	private MainGameLogic scriptMainGameLogic;
	private CannonScript scriptCannonScript;
	private DragRigidbody scriptDragRigidBody;
	
	private bool atracandoPuerto, landed, orientatePato, stopped;
	private bool atracandoPuerto2, orientatePato2, stopped2;
	
	private bool animationPlayed, animationPlayed2, animationPlayed3;
	private bool makeThemOnboard;
	private bool themOnBoard;
	/// <summary>
	/// Not read by any method in this class.
	/// </summary>
	private float nextActionTime=0.0f;
	private float period=15.0f;
	private GameObject[] interfaceObjects;
	
	public virtual void disableNavigationInfo (string tag) {
		GameObject[] navigationObjects = GameObject.FindGameObjectsWithTag(tag);
		foreach(GameObject o in navigationObjects) {
			if(o.tag==tag) 
				o.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Returns the first Transform in this object's own hierarchy with the tag, or null if none has
	/// it.
	/// </summary>
	public virtual GameObject getChildren(string tag) {
		foreach( Transform t in transform.GetComponentsInChildren(typeof(Transform)) ) {
			if(t.tag == tag){
				return t.gameObject;
			}
		}
		return null;
	}
	
	public virtual GameObject getChildrenPato(string tag) {
		foreach( Transform t in captainPato.transform.GetComponentsInChildren(typeof(Transform)) ) {
			if(t.tag == tag){
				return t.gameObject;
			}
		}
		return null;
	}
	
	public virtual GameObject isBoatChildren(string tag) {
		foreach( Transform t in captainPato.transform.GetComponentsInChildren(typeof(Transform)) ) {
			if(t.tag == tag){
				return t.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Scans every active GameObject in the scene. It returns null rather than an empty array when
	/// none match, which is why the interface enable and disable methods check for null.
	/// </summary>
	public virtual GameObject[] FindGameObjectsWithLayer (int layer) {
	    GameObject[] goArray = (GameObject[])FindObjectsOfType(typeof(GameObject));
	    System.Collections.Generic.List<GameObject> goList = new System.Collections.Generic.List<GameObject>();
	    for (int i = 0; i < goArray.Length; i++) {
	        if (goArray[i].layer == layer) {
	            goList.Add(goArray[i]);
	        }
	    }
	    
	    if (goList.Count == 0) {
	        return null;
	    }
	    return goList.ToArray();
	}
	
	public virtual void disableInterfaceObjects() {
		if(interfaceObjects!=null) {
			for(int i=0; i<interfaceObjects.Length;i++) {
				interfaceObjects[i].SetActive(false);
			}
		}
	}
	
	public virtual void enableInterfaceObjects() {
		if(interfaceObjects!=null) {
			for(int i=0; i<interfaceObjects.Length;i++) {
				interfaceObjects[i].SetActive(true);
			}
		}
	}
	
	public virtual void disableDirectionArrow() {
		GameObject arrowFollowDirection = null;
		arrowFollowDirection = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		
		arrowFollowDirection.renderer.enabled = false;
	}
	
	public virtual void Start () {
		
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		captainPato = GameObject.FindWithTag("Pato");
		mainGameLogic = GameObject.FindWithTag("mainGameScript");
		
		scriptCannonScript = (CannonScript) captainBoat.GetComponent("CannonScript");
		
		character = getChildren("character");
		characterBag = getChildren("characterBag");
		
		scriptGUIlast = (gUIlast) captainBoat.GetComponent("gUIlast");
		scriptMainGameLogic = (MainGameLogic) mainGameLogic.GetComponent("MainGameLogic");
		scriptDragRigidBody = (DragRigidbody) mainGameLogic.GetComponent("DragRigidbody");
		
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
		
		// Caches the objects on layer 8 once, so the interface can be hidden while docking and
		// shown again on boarding.
		interfaceObjects = FindGameObjectsWithLayer(8);
		
		puertaLeft = GameObject.Find("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 1/PORT");
		tornilloLeft = GameObject.Find("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 1/tornillo");
		puertaRight = GameObject.Find("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 2/PORT.2");
		tornilloRight = GameObject.Find("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 2/tornillo.2");
		
		// Each bag gets a random munitions texture at start. loadBallTexture then uses "Bag",
		// because no crane has been picked yet.
		GameObject bag = GameObject.Find("Bag");
		changeBoxTexture(bag);
		bag = GameObject.Find("Bag2");
		changeBoxTexture(bag);
		
		
		loadBallTexture();
	}
	
	/// <summary>
	/// Call once per frame. Each door turns 50 degrees per second about its hinge screw. The left
	/// door keeps turning while its local z angle is above 270 or below 5. The finished flags
	/// depend only on the right door, which stops once its z leaves both the range below 90 and the
	/// range above 355.
	/// </summary>
	public virtual void openDoors() {
		cannonOpening = true;
		if(puertaLeft.transform.localEulerAngles.z>270 || puertaLeft.transform.localEulerAngles.z<5) 
			puertaLeft.transform.RotateAround(tornilloLeft.transform.position, tornilloLeft.transform.TransformDirection(Vector3.up), Time.deltaTime*50);
		if(puertaRight.transform.localEulerAngles.z<90 || puertaRight.transform.localEulerAngles.z>355)
			puertaRight.transform.RotateAround(tornilloRight.transform.position, tornilloRight.transform.TransformDirection(Vector3.up), -Time.deltaTime*50);
		else {
			cannonOpening = false;
			cannonOpened = true;
		}
	}
	
	/// <summary>
	/// Reverses openDoors with slightly wider limits (265 and 95). The closing and opened flags
	/// clear once the right door's z reaches 0 or 95.
	/// </summary>
	public virtual void closeDoors() {
		cannonClosing = true;
		if(puertaLeft.transform.localEulerAngles.z<360 && puertaLeft.transform.localEulerAngles.z>265) 
			puertaLeft.transform.RotateAround(tornilloLeft.transform.position, tornilloLeft.transform.TransformDirection(Vector3.up), -Time.deltaTime*50);
		if(puertaRight.transform.localEulerAngles.z>0 && puertaRight.transform.localEulerAngles.z<95)
			puertaRight.transform.RotateAround(tornilloRight.transform.position, tornilloRight.transform.TransformDirection(Vector3.up), Time.deltaTime*50);	
		else {
			cannonClosing = false;
			cannonOpened = false;
		}
	}
	
	/// <summary>
	/// Rounds to one decimal, not two: 3.46 becomes 34.6, which rounds to 35 and gives 3.5.
	/// </summary>
	public virtual float roundToTwo2 (float num) {
		return Mathf.Round(num*10)/10;
	}
	
	
	/// <summary>
	/// Picks the bag that belongs to the current crane and derives the cannonball texture from the
	/// bag texture's name. It uses the third part when the name is split on '_', so a texture named
	/// as changeBoxTexture loads it, "Bag_ball_7", gives "ball_7".
	/// </summary>
	public virtual void loadBallTexture() {
		GameObject bagBalls = null;
		if(grua!=null)
			if(grua.transform.parent.gameObject.name=="GameObjectGrua")
				bagBalls = GameObject.Find("Bag");
			else
				bagBalls = GameObject.Find("Bag2");
		else
			bagBalls = GameObject.Find("Bag");
		
		string bagBallTexture = null;
		bagBallTexture = bagBalls.renderer.material.mainTexture.name;
		
		string[] ballType = null;
		ballType = bagBallTexture.Split('_');
		
		Texture2D ballTexture = Resources.Load("cannon_munitions/balls/ball_"+ballType[2], typeof(Texture2D)) as Texture2D;
		
		if(scriptCannonScript!=null && CannonScript.cannonBall!=null)
			CannonScript.cannonBall.renderer.material.mainTexture = ballTexture;
	}
	
	/// <summary>
	/// Ends the sequence. makeThemOnboard is set first, which stops both Update's docking block and
	/// a second call to this method. It also makes the boat dynamic again and restores the GUI, the
	/// camera and the interface. stopCameraSequence needs the port camera that OnTriggerEnter
	/// stored, which it has already set by the time the crane exists.
	/// </summary>
	public virtual void goOnboard() {
		makeThemOnboard = true;
		captainBoat.rigidbody.isKinematic = false;
		captainBoat.rigidbody.WakeUp();
		captainPato.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		
		scriptGUIlast.enabled = true;
		
		stopCameraSequence();
		
		enableInterfaceObjects();
		
		scriptGUIlast.set3PView();
		if(!CannonScript.cannonOpened)
			scriptDragRigidBody.deactiveCannonInterface();
		
		GameObject clocheCollider = GameObject.FindWithTag("cloche_camera");
		if(clocheCollider!=null) {

			Vector3 tmp;
			tmp = clocheCollider.transform.localPosition;
			tmp.y = (-0.415f);
			clocheCollider.transform.localPosition = tmp;
		}
	}
	
	public virtual void changeBoxTexture(GameObject bag) {
		// The integer overload excludes the maximum, so i runs from 0 to 21.
		int i = Random.Range(0, 22);
		Texture2D tex = Resources.Load("cannon_munitions/bag_balls/Bag_ball_"+i, typeof(Texture2D)) as Texture2D;
		bag.renderer.material.mainTexture = tex;
	}
	
	public virtual void Update () {
		// When camera is on port, we rotate around it
		if(animationCameraPuerto) {
			// Camera Puerto starts playing it's animation
			cameraPuerto.transform.RotateAround(transform.position, Vector3.up, 5 * Time.deltaTime);
		}
		
		// Starts the crane only after the doors are fully open and neither opening nor closing.
		// The gruaAnimPlayed flag makes sure it starts once per docking.
		if(grua!=null && !grua.animation.isPlaying && gruaAnimPlayed==false && cannonOpened==true && cannonOpening==false && cannonClosing==false) {
			
			grua.animation.Play("Leave Box");
			gruaAnimPlayed = true;
		}
		
		if(grua!=null && grua.animation.isPlaying) {
			// At 60% of the clip the box has been handed over. The bag is hidden, the cannon
			// reloaded, and the bag re-textured. Checking the renderer keeps this from repeating
			// on later frames.
			if(grua.animation["Leave Box"].normalizedTime >= 0.6f) {
				if(grua.transform.parent.gameObject.name=="GameObjectGrua") {
					if(GameObject.Find("Bag").renderer.enabled==true) { // Coger balas de barro 1
						GameObject.Find("Bag").renderer.enabled = false;
						scriptCannonScript.reloadCannon("ball");
						loadBallTexture();
						changeBoxTexture(GameObject.Find("Bag"));
					}
				}
				else {
					if(GameObject.Find("Bag2").renderer.enabled==true) { // Coger balas de barro 2
						GameObject.Find("Bag2").renderer.enabled = false;
						scriptCannonScript.reloadCannon("ball");
						loadBallTexture();
						changeBoxTexture(GameObject.Find("Bag2"));
					}
				}
			}
			
			// From 78% onward closeDoors runs every frame while the clip plays, so the doors close
			// over the remaining time.
			if(grua.animation["Leave Box"].normalizedTime >= 0.78f) {
				closeDoors();
			}
		}
		
		// If Grua animation has stopped, make them go onboard
		if(grua!=null && !grua.animation.isPlaying && gruaAnimPlayed==true && makeThemOnboard==false) {
			goOnboard();
		}
		
		Vector3 relativeVelocity = captainBoat.transform.InverseTransformDirection(captainBoat.rigidbody.velocity);
		Quaternion tmpQuat;
		
		// Both flags are forced true each frame, so the berth approach runs whenever
		// atracandoPuerto is set.
		stopped = true;
		stopped2 = true;
		
		tmpQuat = transform.rotation;
		
		if(makeThemOnboard==false && landed==false) {
			if (stopped && atracandoPuerto) {
					///// PRUEBA DE ALINEACION
					Vector3 captainPatoPortPosition = transform.TransformPoint(new Vector3(3.5f, 0, -8f));
					float vX = captainPatoPortPosition.x;
					Vector3 currentPatoPosition = captainBoat.transform.position;
					captainPatoPortPosition = new Vector3(vX, currentPatoPosition.y, captainPatoPortPosition.z);
					float step = 3 * Time.deltaTime;
					
					captainBoat.transform.position = Vector3.MoveTowards(captainBoat.transform.position, captainPatoPortPosition, step);
					
					// The approach counts as done when x and z match at one decimal. Then the
					// second phase starts, turning the boat to face the pier.
					if(roundToTwo2(captainPatoPortPosition.x)==roundToTwo2(captainBoat.transform.position.x) && roundToTwo2(captainPatoPortPosition.z)==roundToTwo2(captainBoat.transform.position.z)) {
						orientatePato=true;
						atracandoPuerto=false;
					}
			}
			else if(orientatePato) {
					// Each frame of this phase makes the boat kinematic and slerps the boat and
					// the character toward facing the pier's negative right axis. It keeps opening
					// the doors until the crane has played.
					scriptGUIlast.enabled = false;
					disableInterfaceObjects();
					captainBoat.rigidbody.isKinematic = true;
					captainBoat.transform.rotation = Quaternion.Slerp(captainBoat.transform.rotation, Quaternion.LookRotation(-transform.right), 1 * Time.deltaTime);
					
					captainPato.transform.rotation = Quaternion.Slerp(captainPato.transform.rotation, Quaternion.LookRotation(-transform.right), 1 * Time.deltaTime);
					
					if(landed==false && gruaAnimPlayed==false) 
						openDoors();
				}
		}
	}
	
	public virtual void startCameraSequence(GameObject cameraObject) {
		// Captain Pato Port is on!
		// Let's make some cool camera sequence for port!
		cameraPuerto = cameraObject;
		// The local pose is saved so stopCameraSequence can undo the orbit that Update applies, at
		// 5 degrees per second about the pier.
		cameraPuertoPosition = cameraObject.transform.localPosition;
		cameraPuertoRotation = cameraObject.transform.localRotation;
		GameObject currentCameraObject = FindCamera();
		transform.Find("characters_sign/disk").gameObject.SetActive(false);
		
		// Change cameras to that of the port camera
		((Camera) currentCameraObject.GetComponent(typeof(Camera))).enabled = false;
		((Camera) cameraPuerto.GetComponent(typeof(Camera))).enabled = true;
		
		animationCameraPuerto = true;
	}
	
	public virtual void stopCameraSequence() {
		// First we make the camera normal again
		GameObject currentCameraObject = FindCamera();
		
		animationCameraPuerto = false;
		
		// Change cameras to that of the boat camera
		((Camera) cameraPuerto.GetComponent(typeof(Camera))).enabled = false;
		((Camera) currentCameraObject.GetComponent(typeof(Camera))).enabled = true;
		
		cameraPuerto.transform.localPosition = cameraPuertoPosition;
		cameraPuerto.transform.localRotation = cameraPuertoRotation;
	}
	
	public virtual void OnTriggerEnter (Collider collider) {
		// Only colliders whose parent is tagged CaptainBoat count. The boat must be more than 10
		// units on the pier's negative x side, and an object named grua_solo_v3bis must exist,
		// otherwise "Wrong Direction" is logged.
		if(collider!=null && collider.transform.parent!=null && collider.transform.parent.gameObject.tag =="CaptainBoat") {
			Vector3 localPos = transform.InverseTransformPoint(collider.gameObject.transform.position);
			if(localPos.x<-10 && GameObject.Find("grua_solo_v3bis")) {
					Debug.Log("Puerto");
					
					startCameraSequence(transform.Find("CameraPuerto").gameObject);
					
					// The parent's name decides which of the two cranes, and so which bag, this
					// pier uses.
					if(transform.parent.gameObject.name=="GameObjectGrua")
						grua = GameObject.Find("grua_solo_v3");
					else
						grua = GameObject.Find("grua_solo_v3bis");
					
					captainPato.rigidbody.constraints = RigidbodyConstraints.None;
					landed = false;
					
					// Resets every phase flag so a new docking can run after an earlier one. Any
					// cannon doors that are open, or still opening, are closed.
					gUIlast.currentVelocity = "Stop";
					
					atracandoPuerto = true;
					orientatePato = false;
					
					atracandoPuerto2 = true;
					orientatePato2 = false;
					themOnBoard=false;
					makeThemOnboard = false;
					animationPlayed = false;
					animationPlayed2 = false;
					
					stopped = false;
					stopped2 = false;
					gruaAnimPlayed = false;
					
					if(CannonScript.cannonOpened || CannonScript.cannonOpening) 
						scriptCannonScript.closeDoors();
					
					
			}
			else
				Debug.Log("Wrong Direction");
		}
	}
	
	public virtual GameObject FindCamera () {
		GameObject cameraObject = null;
		// Uses the helm camera in third-person view, or when the GUI script is missing, and the
		// boat camera otherwise. It falls back to the boat camera if the helm camera is not found.
		if(scriptGUIlast==null || gUIlast.cameraView=="3PV") 
			cameraObject = GameObject.FindWithTag("timone_camera_character");
		else
			cameraObject = GameObject.FindWithTag("camera_boat");
		
		if(cameraObject==null) cameraObject = GameObject.FindWithTag("camera_boat");
		return cameraObject;
	}
}
