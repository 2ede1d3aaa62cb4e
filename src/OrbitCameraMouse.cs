/*
 * Orbits the camera around a target at the shared static distance, driven by mouse drags above the
 * bottom third of the screen. After a drag ends, it keeps coasting for about 30 frames. Each
 * candidate position is first given to a helper collider object, and the camera moves only if that
 * helper reports no collision. Input is read only while the island's animation is not playing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class OrbitCameraMouse : MonoBehaviour {
	
	private CannonScript scriptCannonScript;
	private GameObject islaFaro;
	
	public Transform target;
	public float xSpeed ;
	public float ySpeed ;
	[System.NonSerialized]
	public static float distance=20.0f;
	[System.NonSerialized]
	public static float height=15;
	private float x;
	private float y;
	private int delay;
	private float dynamic_x;
	private float dynamic_y;
	
	private Quaternion rotation;
	private Vector3 position;
	private Vector3 angles;
	
	[System.NonSerialized]
	public static bool orbitingCamera; 
	[System.NonSerialized]
	public static bool draggingCamera; 
	[System.NonSerialized]
	public static bool cameraCollisionRay; 
	
	public int xsign=1;
	public Vector3 delta = Vector3.zero;
	
	Vector3 lastPos = Vector3.zero;
	public GameObject cameraObjectCollider2;
	public GameObject cameraObjectCollider;
	private CameraObjectColliderHelper2 scriptCameraObjectColliderHelper2;
	
	public bool noSmoothOrbit=false;

	public virtual void Start () {
		scriptCannonScript = (CannonScript) GetComponent("CannonScript");
		islaFaro = GameObject.Find("isla_faro_v6");
		
		angles = this.transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// The opening yaw is offset by 40 degrees and the height raised by 5, before any input.
		rotation = Quaternion.Euler(y, x-40, 0);
		position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
		transform.rotation = rotation;
		position.y = position.y+5;
		transform.position = position;
		
		draggingCamera = false;
		
		cameraObjectCollider2 = GameObject.Find("CameraCharacterColliderHelper2");
		cameraObjectCollider = GameObject.Find("CameraCharacterColliderHelper");
		
		scriptCameraObjectColliderHelper2 = (CameraObjectColliderHelper2) cameraObjectCollider2.GetComponent("CameraObjectColliderHelper2");
	}
	
	public virtual void LateUpdate () {
		if(islaFaro.animation.isPlaying==false) {
			
			Vector3 tmp1 = transform.TransformDirection(Vector3.up);
			Vector3 tmp2 = target.transform.TransformDirection(Vector3.up);

			// When the camera's up vector and the target's up vector point opposite ways,
			// horizontal drags are inverted so the orbit still follows the mouse.
			if(Vector3.Dot(tmp1, tmp2) >= 0.0f) {
				xsign=1;
			}else {
				xsign=-1;
			}
			
			angles = this.transform.eulerAngles;
			x = angles.y;
			y = angles.x;

			Quaternion tmpRotation = Quaternion.Euler(y, x, 0);
			// Recomputed every frame from the current angles, so a change to the static distance
			// (for example from pinch zoom) takes effect.
			Vector3 tmpposition = tmpRotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

			transform.position = tmpposition;
			
			if(Input.GetMouseButtonDown(0)) {
				if(Input.mousePosition.y > Screen.height/3) {
					draggingCamera = true; 
					orbitingCamera = false; 
					
					lastPos = Input.mousePosition;
					StartCoroutine("DraggingCamera");
				}
			}
		}
		
		
		if(!noSmoothOrbit && !draggingCamera) {
			if(delay > 0) {
				Debug.Log(this.name+"::Delay!!");
				orbitingCamera = true; 
				
				// Coasting reuses the last drag delta, scaled by delay/30. The cast truncates, so
				// each frame takes delay down by one: 30 minus 0.016 gives 29.
				x += xsign * dynamic_x * xSpeed * 0.02f * (delay/30.0f);
				y -= dynamic_y * ySpeed * 0.02f * (delay/30.0f);
				// Pitch is held between 0 and 80 degrees.
				y = Mathf.Clamp(y, 0, 80);
				
				rotation = Quaternion.Euler(y, x, 0);
				position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
				
				cameraObjectCollider2.transform.position = position;
				
				if(CameraObjectColliderHelper2.collisioned2==false) {
					transform.rotation = rotation;
					transform.position = position;
					height = transform.position.y;
					lastPos = Input.mousePosition;
				}
				
				delay = (int)(delay - Time.deltaTime);
			} else {
				orbitingCamera = false; 
			}
		}
		else {
			orbitingCamera = false; 
		}
	}
	
	public virtual IEnumerator DraggingCamera() {
		while(Input.GetMouseButton(0)) {
			// Drags are ignored in the bottom third, and also in the left third while the cannon
			// is open. lastPos changes only when a move is applied, so a blocked move adds to the
			// next delta. With ySpeed 10, a 5-pixel vertical drag lowers the pitch by 1 degree.
			if(Input.mousePosition.y > Screen.height/3 && !( CannonScript.cannonOpened && Input.mousePosition.x <= Screen.width/3) ) {
				delta = Input.mousePosition - lastPos;
				
				orbitingCamera = true; 
				delay=30;
				
				x += xsign * delta.x * xSpeed * 0.02f;
				y -= delta.y * ySpeed * 0.02f;
				y = Mathf.Clamp(y, 0, 80);
				
				dynamic_x = delta.x;
				dynamic_y = delta.y;
				
				rotation = Quaternion.Euler(y, x, 0);
				position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
				
				cameraObjectCollider2.transform.position = position;
				
				if(CameraObjectColliderHelper2.collisioned2==false) {
					transform.rotation = rotation;
					transform.position = position;
					height = transform.position.y;
					
					lastPos = Input.mousePosition;
				}
			}
			
			yield return null;
		}
		draggingCamera=false;
		orbitingCamera = false; 
	}
}
