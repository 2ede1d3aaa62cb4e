/*
 * Runs the boat's cannon. Holding the fire button builds a launch force, and releasing it fires a
 * clone of a template ball along the gun barrel and hides one of fifteen ammo counter objects.
 * Static flags, shared with other scripts, drive a per-frame state machine in Update: openDoors
 * swings the hatch doors and raises the cannon, and closeDoors reverses that order. Start must run
 * first, because every method uses the references it caches.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour {
	
	
	/// <summary>
	/// Set by openDoors once the cannon is fully raised and cleared by closeDoors once the doors
	/// are shut.
	/// </summary>
	public static bool cannonOpened = false;
	public static bool cannonOpening = false;
	public static bool cannonClosing = false;
	
	GameObject puertaLeft;
	GameObject tornilloLeft;
	GameObject puertaRight;
	GameObject tornilloRight;
	
	GameObject cannon;
	GameObject cannonGun;
	float cannonHeight;
	
	GameObject captainBoat;
	
	public static GameObject cannonBall;
	int cannonAmmo = 15;
	Vector3 cannonBallPos;
	Quaternion cannonBallRot;
	public static float cannonAngle = 80f;
	/// <summary>
	/// Charge built while buttonFireHold is true. It starts at 5, grows by 15 per second and is
	/// capped at 20, and a nonzero value on release fires one shot.
	/// </summary>
	public static float buttonFireForce = 0f;
	public static bool buttonFireHold = false;
	
	GameObject[] cannonAmmoItems;
	
	DragRigidbody scriptDragRigidBody;
	MainGameLogic scriptMainGameLogic;
	MuelleColliderGrua scriptMuelleColliderGrua;
	
	GameObject mainGameLogic;
	GameObject waterCannonFontane;
	
	// Use this for initialization
	public void Start () {
		
		mainGameLogic = GameObject.FindWithTag("mainGameScript");
		
		scriptDragRigidBody = (DragRigidbody)mainGameLogic.GetComponent("DragRigidbody");
		scriptMainGameLogic = (MainGameLogic)mainGameLogic.GetComponent("MainGameLogic");
		
		puertaLeft = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 1/PORT");
		tornilloLeft = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 1/tornillo");
		puertaRight = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 2/PORT.2");
		tornilloRight = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/CABIN OPEN_CLOSE/PORT 2/tornillo.2");
		cannon = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/BOAT_MAIN_TOP_RED/cannon");
		cannonGun = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/BOAT_MAIN_TOP_RED/cannon/CANNON OBJECTOS");
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		cannonBall = GameObject.Find ("isla_faro_v6/BOAT MAIN/BOAT MAIN BODY/BOAT_MAIN_TOP_RED/cannon/CANNON OBJECTOS/CannonBall");
		
		// Integer Random.Range excludes its upper bound, so the index is 0 to 21; the same index
		// picks both the ball texture and the bag texture so they match.
		int randomItemBall = Random.Range(0,22);
		Texture2D ballTex = Resources.Load("cannon_munitions/balls/ball_" + randomItemBall,typeof (Texture2D)) as Texture2D;
		cannonBall.renderer.material.mainTexture = ballTex;
		
		Texture2D bagTex = Resources.Load("cannon_munitions/bag_balls/Bag_ball_" + randomItemBall,typeof (Texture2D)) as Texture2D;
		GameObject.Find ("Bag_strawberry_faro_inicial").renderer.material.mainTexture = bagTex;
		
		// This ball is only the template that cannonShot clones, so it stays hidden.
		cannonBall.SetActive(false);
		
		
		cannonBallPos = cannonBall.transform.localPosition;
		cannonBallRot = cannonBall.transform.localRotation;
		
		
		
		
		cannonAmmoItems = new GameObject[15];
		GameObject ballAmmoTemp = null;	
		for(var i=1;i<=15;i++)
		{
			ballAmmoTemp = GameObject.Find("object count "+ i);
			cannonAmmoItems[i-1] = ballAmmoTemp;
		}
	
		scriptDragRigidBody.deactiveCannonInterface();
		
		waterCannonFontane = GameObject.Find("WaterCannonFontane");
		
	}
	
	/// <summary>
	/// Hides the first 15 - cannonAmmo counter objects, one per spent shot, skipping any that are
	/// not found; with 12 rounds left it hides counts 1 to 3.
	/// </summary>
	public void updateCannonAmmo()
	{
		
		GameObject ballAmmoTemp = null;
			
		for(var i=1;i<=15 - cannonAmmo;i++)
		{
			
			ballAmmoTemp = GameObject.Find("object count "+ i);
			if(ballAmmoTemp != null)
				ballAmmoTemp.renderer.enabled = false;
			
		}
		
		
	}
	
	
	
	/// <summary>
	/// Update calls this every frame while opening, and each call advances the doors or the cannon
	/// by one frame of motion.
	/// </summary>
	public void openDoors()
	{
		cannonOpening = true;
		
		updateCannonAmmo();
		
		// The left door turns at 50 degrees per second while its local z angle is above 270 or
		// below 5, a range that spans the 0/360 wrap.
		if((puertaLeft.transform.localEulerAngles.z > 270 || puertaLeft.transform.localEulerAngles.z < 5))
		{
			puertaLeft.transform.RotateAround(tornilloLeft.transform.position, tornilloLeft.transform.TransformDirection(Vector3.up), Time.deltaTime * 50f);
		}
        
		// Only the right door returns early, so the cannon starts rising once that door leaves the
		// range below 90 or above 355.
		if((puertaRight.transform.localEulerAngles.z < 90 || puertaRight.transform.localEulerAngles.z > 355))
		{
			puertaRight.transform.RotateAround(tornilloRight.transform.position, tornilloRight.transform.TransformDirection(Vector3.up), -Time.deltaTime * 50f);	
			return;
		}
		
		// Height is measured in the boat's local space, so the check holds however the boat is
		// rotated. The cannon rises 1 unit per second until local y reaches 1.
		var localPt = captainBoat.transform.InverseTransformPoint(cannon.transform.position);
		
		
		if(localPt.y < 1f)
		{
			cannon.transform.Translate(Vector3.up * Time.deltaTime * 1f, captainBoat.transform);
		}
		else{
			cannonOpening = false;
			cannonOpened = true;
		}
	}
	
	/// <summary>
	/// Reverses openDoors in order: tilt the gun back to 80, lower the cannon to local y -0.2, then
	/// swing the doors shut. The flags clear only after the right door stops.
	/// </summary>
	public void closeDoors()
	{
		cannonClosing = true;
		
		
		// Tilts 50 degrees per second up to 80, then snaps to exactly 80 and sets cannonAngle to
		// match, so Update keeps that tilt after reopening.
		if (cannonGun.transform.localEulerAngles.z < 80) {
			Vector3 gunAngles = cannonGun.transform.localEulerAngles;
			gunAngles.z += Time.deltaTime * 50f;
			cannonGun.transform.localEulerAngles = gunAngles;
		} else {
			Vector3 gunAngles = cannonGun.transform.localEulerAngles;
			gunAngles.z = 80;
			cannonGun.transform.localEulerAngles = gunAngles;
			cannonAngle = 80;
		}
		
		var localPt = captainBoat.transform.InverseTransformPoint(cannon.transform.position);
		
		
		if(localPt.y > -0.2f)
		{	
			
			cannon.transform.Translate(-Vector3.up * Time.deltaTime * 1f, captainBoat.transform);
		}
		else{
			
			Debug.Log ("Puerta Right Closing Local Euler Angle z: "+ puertaRight.transform.localEulerAngles.z);
			if(puertaLeft.transform.localEulerAngles.z < 360)
				if(puertaLeft.transform.localEulerAngles.z > 265)
					puertaLeft.transform.RotateAround(tornilloLeft.transform.position, tornilloLeft.transform.TransformDirection(Vector3.up), -Time.deltaTime * 50f);
			
			if(puertaRight.transform.localEulerAngles.z > 0)
				if(puertaRight.transform.localEulerAngles.z < 95)
				{	
					puertaRight.transform.RotateAround(tornilloRight.transform.position, tornilloRight.transform.TransformDirection(Vector3.up), Time.deltaTime * 50f);	
					return;
				}
				
			cannonClosing = false;
			cannonOpened = false;
		}
        
	}
	
	/// <summary>
	/// Fires only when ammo remains. It places a clone at the muzzle in gun space, detaches it and
	/// pushes it along the gun's up axis with force buttonFireForce.
	/// </summary>
	public void cannonShot()
	{
		CannonBallGrower aux = null;
		
		if(hasAmmo())
		{
							
			GameObject cannonBallCloneTemp = null;
			// On the first shot from a full load, the template itself is also detached from the
			// cannon and flagged as out.
			if(cannonAmmo == 15)
			{
				
				cannonBall.transform.parent = null;
				aux = (CannonBallGrower)cannonBall.GetComponent("CannonBallGrower");
				aux.amIOut = true;
			}
				
				cannonBallCloneTemp = null;
				cannonBallCloneTemp = (GameObject)Instantiate(cannonBall);
				cannonBallCloneTemp.SetActive(true);
				// Parenting to the gun first lets the fixed local scale and position put the clone
				// at the muzzle before it is released into world space.
				cannonBallCloneTemp.transform.parent = cannonGun.transform;
				
				
				cannonBallCloneTemp.transform.localScale = new Vector3(0.6278893f,0.6278893f,0.6278893f);
				
				cannonBallCloneTemp.transform.localPosition = new Vector3(0.000666488f,0.6f,9.778345e-06f);
				
				cannonBallCloneTemp.transform.parent = null;
				cannonBallCloneTemp.rigidbody.AddForce(cannonGun.transform.TransformDirection(Vector3.up) * buttonFireForce);
				
				
				aux = (CannonBallGrower)cannonBall.GetComponent("CannonBallGrower");
				aux.amIOut = true;
			
			cannonAmmo--;
		}
		
		// After the decrement, 15 - cannonAmmo is the number of shots fired, so the first shot
		// (ammo 14) hides count 1.
		GameObject ballTemp = GameObject.Find("object count "+ (15 - cannonAmmo));
		ballTemp.renderer.enabled = false;
		
	}
	
	public bool hasAmmo()
	{
		return (cannonAmmo > 0);
	}
	
	/// <summary>
	/// Removes fired clones. For "ball" it refills to 15 and shows every counter object again.
	/// </summary>
	public void reloadCannon(string ammoType)
	{
		
		GameObject ballTemp = null;
		
		destroyCannonBallClones();
		
		if(ammoType == "ball")
		{
			cannonAmmo = 15;
			for(var i=1;i<=15;i++)
			{
				Debug.Log("I:"+i);
				ballTemp = cannonAmmoItems[i-1];
				ballTemp.renderer.enabled = true;
			}
			
		}
		if(ammoType == "water")
		{
			
		}
	}
	
	public void destroyCannonBallClones()
	{
		GameObject[] cannonBallClones = GameObject.FindGameObjectsWithTag("CannonBall");
		foreach (GameObject ball in cannonBallClones) {
			// Instantiate names clones with a "(Clone)" suffix, so only the template named exactly
			// CannonBall survives.
			if(ball.name != "CannonBall")
				Destroy(ball);
		}
		
	}
	
	public void OnGUI() {
				
    }
	// Update is called once per frame
	public void Update () {
		
		if(buttonFireHold)
		{
			
			// Starting at 5 lights the first two indicators on the first frame. At 15 per second,
			// the charge reaches the 19 clamp after about 0.93 seconds of holding.
			if(buttonFireForce == 0)
				buttonFireForce = 5;
			
			buttonFireForce += 15*Time.deltaTime;
			
			if(buttonFireForce > 0)
				if(GameObject.Find("Cannon force 1"))GameObject.Find("Cannon force 1").renderer.enabled = true;
			
			if(buttonFireForce > 4)
				if(GameObject.Find("Cannon force 2"))GameObject.Find("Cannon force 2").renderer.enabled = true;
			
			if(buttonFireForce > 8)
				if(GameObject.Find("Cannon force 3"))GameObject.Find("Cannon force 3").renderer.enabled = true;
			
			if(buttonFireForce > 12)
				if(GameObject.Find("Cannon force 4"))GameObject.Find("Cannon force 4").renderer.enabled = true;
			
			if(buttonFireForce > 16)
				if(GameObject.Find("Cannon force 5"))GameObject.Find("Cannon force 5").renderer.enabled = true;
			
			if(buttonFireForce > 19)
				if(GameObject.Find("Cannon force 6"))GameObject.Find("Cannon force 6").renderer.enabled = true;
			
			if(buttonFireForce >= 19)
				buttonFireForce = 20;
			
			
			Debug.Log("Fire Force:"+buttonFireForce);
		}
		
		else if(buttonFireForce > 0){
				cannonShot();
				buttonFireForce = 0;
				if(GameObject.Find("Cannon force 1"))GameObject.Find("Cannon force 1").renderer.enabled = false;
				if(GameObject.Find("Cannon force 2"))GameObject.Find("Cannon force 2").renderer.enabled = false;
				if(GameObject.Find("Cannon force 3"))GameObject.Find("Cannon force 3").renderer.enabled = false;
				if(GameObject.Find("Cannon force 4"))GameObject.Find("Cannon force 4").renderer.enabled = false;
				if(GameObject.Find("Cannon force 5"))GameObject.Find("Cannon force 5").renderer.enabled = false;
				if(GameObject.Find("Cannon force 6"))GameObject.Find("Cannon force 6").renderer.enabled = false;
			}
		if(!cannonOpened && cannonOpening)openDoors();
		
		if(cannonOpened && cannonClosing)closeDoors();
		
		if(cannonOpened && !cannonClosing)
		{
			
			Vector3 gunAngles = cannonGun.transform.localEulerAngles;
			gunAngles.z = cannonAngle;
			cannonGun.transform.localEulerAngles = gunAngles;
			
		}
		
		// The fountain emits only while the cannon is open, not closing, and a fire is active; the
		// emit flag is written only when it changes.
		if(cannonOpened && !cannonClosing && 
		   MainGameLogic.thereIsFire){
			
			if(!waterCannonFontane.particleEmitter.emit)
				waterCannonFontane.particleEmitter.emit = true;
			
		}
		else
		{
			
			if(waterCannonFontane.particleEmitter.emit)
				waterCannonFontane.particleEmitter.emit = false;
			
		}
	}
}
