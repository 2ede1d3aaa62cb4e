/*
 * Moves a boat's rigidbody and draws its on-screen buttons. Start finds the tagged objects and
 * begins in the third-person view. OnGUI switches between that view ("3PV") and the inboard camera
 * ("1PV"), toggles tilt steering, and quits. In 1PV, Update can spin the wheel from device tilt,
 * which turns TouchedRigidbody input off, and can turn the boat from the wheel's spin. It then
 * pushes the boat toward the speed named by currentVelocity and keeps horizontal motion along the
 * hull's backward axis.
 */
using UnityEngine;
using System;

[Serializable]
public class gUI : MonoBehaviour {

	private bool isButtonPressedRight	= false;
	private bool lastButtonPressedRight	= false;
	private bool isButtonPressedLeft	= false;
	private bool lastButtonPressedLeft	= false;

	private bool isButtonPressedGo		= false;
	private bool lastButtonPressedGo	= false;

	private float oldTimoneRotation;
	private float timoneRotation;
	private float deltaTimoneRotation;

	[NonSerialized]
	public static string cameraView;

	[NonSerialized]
	public static string currentVelocity = "Stop";

	private bool useAccelerometer;

	// cameras
	private GameObject timoneCamera;
	private GameObject timoneCameraCharacter;

	private GameObject cameraCharacter;
	private GameObject cameraBoat;

	private GameObject boatTimone;
	private GameObject boatCaptain;

	private OrbitCameraMouse scriptOrbitCameraMobile;
	private TouchedRigidbody scriptDragRigidbodyTouch;

	private GameObject cloche_3pv;
	private GameObject cloche_1pv;
	private float clocheRotation;
	private GameObject timone_3pv;
	private GameObject timone_1pv;
	private Vector3 timoneVelocity;
	private Vector3 timoneRot;
	private bool firstCameraViewChange;
	private bool boatMotionToTimone;
	private Vector3 localangularvelocity;
	private Vector3 localvelocity;

	void Start(){
		cameraView	=	"3PV";                                                 //Seteo por defecto la camara en terecera persona
		
		boatCaptain		=	GameObject.FindWithTag("boat_captain");
		boatTimone		=	GameObject.FindWithTag("boat_timone");
		cameraBoat		=	GameObject.FindWithTag("camera_boat");
		cameraCharacter	=	GameObject.FindWithTag("timone_camera_character");
		
		scriptDragRigidbodyTouch	=	GetComponent("TouchedRigidbody") as TouchedRigidbody;
		
		oldTimoneRotation			= 0;
		cameraBoat.active			= false;												//Desactivo la camara del barco
		cameraCharacter.active		= true;
		boatTimone.active			= true;
		boatCaptain.active			= true;
	}

	void Update(){
			
		if (cameraView == "3PV"){
			timoneCamera			= GameObject.FindWithTag("timone_camera");
			timoneCameraCharacter	= GameObject.FindWithTag("timone_camera_character");
		}else{
			// Runs only once both references were found on an earlier frame, and then points them
			// at the inboard wheel and the boat camera.
			if (timoneCameraCharacter && timoneCamera){
				timoneCamera			= GameObject.FindWithTag("timone_boat");
				timoneCameraCharacter	= GameObject.FindWithTag("camera_boat");
					
				// Taken in the wheel's own axes, so y is its turn rate about its local up axis.
				localangularvelocity	=	timoneCamera.transform.InverseTransformDirection(timoneCamera.rigidbody.angularVelocity);
				
				if (useAccelerometer == true){
					// Tilt sets the wheel's local yaw rate, so an acceleration.x of 0.3 gives 3
					// rad/s.
					if (timoneCameraCharacter)	timoneCamera.rigidbody.angularVelocity	=	timoneCamera.transform.TransformDirection(new Vector3(0,Input.acceleration.x*10,0));
					TouchedRigidbody.scriptEnabled 	= false;
				}else{
					TouchedRigidbody.scriptEnabled 	= true;
				}				

				if (boatMotionToTimone == true && cameraView == "1PV"){
					// The boat yaws at a tenth of the wheel's local rate, so 3 rad/s on the wheel
					// gives 0.3 rad/s.
					transform						.rigidbody.angularVelocity	=	transform				.rigidbody.transform.TransformDirection(new Vector3(0,localangularvelocity.y*0.1f,0));
				}
			}
		}

		lastButtonPressedRight	= isButtonPressedRight;
		lastButtonPressedLeft	= isButtonPressedLeft;
		lastButtonPressedGo		= isButtonPressedGo;

		if (isButtonPressedGo){
			PushBoat(Vector3.back, 20f);
		}else{
			// "Stop" brakes: while local z velocity is negative the boat is pushed along local
			// forward, and once it reaches zero or above the z component is cleared.
			if (currentVelocity == "Stop"){
				localvelocity	=	transform.InverseTransformDirection(rigidbody.velocity);
				if (localvelocity.z < 0){
					PushBoat(Vector3.forward, 30f);
				}else{
					localvelocity.z			= 0;
					rigidbody.velocity		= transform.TransformDirection(localvelocity);
				}
			}
			// Thrust continues only while local z is above the limit: at z = -3 the boat is pushed
			// and at z = -6 it is not. Moderate and Fast use -10 and -15.
			if (currentVelocity == "Slow"		&& transform.InverseTransformDirection(rigidbody.velocity).z > -5)	PushBoat(Vector3.back, 20f);
			if (currentVelocity == "Moderate"	&& transform.InverseTransformDirection(rigidbody.velocity).z > -10)	PushBoat(Vector3.back, 20f);
			if (currentVelocity == "Fast"		&& transform.InverseTransformDirection(rigidbody.velocity).z > -15)	PushBoat(Vector3.back, 20f);
		}

		//El barco avanza siempre en la direccion hacia donde apunta
		float horizontalSpeed	=	new Vector2(rigidbody.velocity.x, rigidbody.velocity.z).magnitude;
		// Horizontal speed is kept but pointed along -forward, and vertical velocity is untouched.
		// Velocity (3, 0, 4) with forward (0, 0, 1) becomes (0, 0, -5).
		Vector3 velocity		=	rigidbody.velocity;
		velocity.x				=	-transform.forward.x * horizontalSpeed;
		velocity.z				=	-transform.forward.z * horizontalSpeed;
		rigidbody.velocity		=	velocity;
	}

	void PushBoat(Vector3 direction, float strength){
		// Force is scaled by frame time and applied at position + rotation * (0, -3, 1), away from
		// the object's position, so it can also add torque.
		rigidbody.AddForceAtPosition(transform.rotation * direction * strength * Time.deltaTime, transform.position - transform.rotation * new Vector3(0,3,-1));
	}

	void OnGUI () {
			
			if (cameraView == "3PV"){
				timoneCamera			= GameObject.FindWithTag("timone_camera");
				timoneCameraCharacter	= GameObject.FindWithTag("timone_camera_character");
			}else{
				timoneCamera			= GameObject.FindWithTag("timone_boat");
				timoneCameraCharacter	= GameObject.FindWithTag("camera_boat");
			}
			
			//ACCELEROMETER CONTROL	
			if (useAccelerometer){
				if (GUI.Button(new Rect(10,Screen.height-50,100,40), "Finger"))	{
					useAccelerometer	=	false;
				}
			}else{
				if (GUI.Button(new Rect(10,Screen.height-50,100,40), "Accele.")){
					useAccelerometer	=	true;
				}
			}
			
			
			//CAMERAS
			if (GUI.Button (new Rect (10,10,100,40),"Inboard")){
				Vector3 localangularvelocity	=	this.transform.InverseTransformDirection(		this.transform.rigidbody.angularVelocity);

				// The third-person objects go inactive and the boat camera active, the reverse of
				// the 3rdPerson button.
				cameraCharacter.active		= false;
				boatTimone.active			= false;
				boatCaptain.active			= false;
				
				cameraBoat.active			= true;
				
				gUI.cameraView				= "1PV";
										
				timone_1pv					= GameObject.FindWithTag("timone_boat");
				boatMotionToTimone			= false;
				
				// Gives the inboard wheel the boat's yaw rate times 10, so the wheel starts out
				// turning with the boat.
				timone_1pv.rigidbody.angularVelocity	=	timone_1pv.transform.TransformDirection(new Vector3(0,localangularvelocity.y*10,0));
				
				boatMotionToTimone			= true;
			}
			if (GUI.Button (new Rect (120,10,100,40),"3rdPerson")){
				cameraBoat.active			= false;
				cameraCharacter.active		= true;
				boatTimone.active			= true;
				boatCaptain.active			= true;
				
				gUI.cameraView				=	"3PV";
			}
			
			
			if (GUI.Button (new Rect (10,50,80,20),"Exit")){		
				Application.Quit();
			}
	}
}
