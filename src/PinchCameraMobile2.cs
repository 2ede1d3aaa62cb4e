using UnityEngine;

[System.Serializable]
public class PinchCameraMobile2 : MonoBehaviour {

    public float perspectiveZoomSpeed = 0.4f;       // The rate of change of the camera distance in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    
    private OrbitCameraMouse scriptOrbitCameraMouse;
    private CameraFollow3PV scriptCameraFollow3PV;
    
    public float MINSCALE=15;
	public float MAXCALE=35;
	
	private float distance;
	
	public virtual void Start() {
		scriptOrbitCameraMouse = (OrbitCameraMouse) GetComponent("OrbitCameraMouse");
		scriptCameraFollow3PV = (CameraFollow3PV) GetComponent("CameraFollow3PV");
	}
    
    public virtual void Update(){
    // Two-finger pinch zoom; any other number of touches leaves the camera as it is.
    if (Input.touchCount == 2) {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            
            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
            
            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
            
            // Find the difference in the distances between each frame.
            float deltaMagDiff = prevTouchDeltaMag - touchDeltaMag;
 
        	// If the camera is orthographic...
            if (camera.isOrthoGraphic) {
                // ... change the orthographic size based on the change in distance between the touches.
                camera.orthographicSize += deltaMagDiff * orthoZoomSpeed;
 
                // Make sure the orthographic size never drops below 0.1.
                camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
            }
            else {
               // Otherwise change the camera distance based on the change in distance between the touches.
                
                if(scriptOrbitCameraMouse.enabled==true) distance = OrbitCameraMouse.distance; else distance = CameraFollow3PV.distance;
                
                // Example: a 50 px pinch-in adds 50*0.4 = 20, then the result is clamped to the
                // 15..35 range.
                distance += deltaMagDiff * perspectiveZoomSpeed;
                
                if(distance>MAXCALE) distance=MAXCALE;
                if(distance<MINSCALE) distance=MINSCALE;
                
                if(scriptOrbitCameraMouse.enabled==true) OrbitCameraMouse.distance =distance; 
				// The follow camera always takes the new distance, so both cameras stay in step.
				CameraFollow3PV.distance = distance;
            }
        }
    
    }
}
