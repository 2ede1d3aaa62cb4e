/*
 * Stops the boat when it is moving backwards and its rear trigger touches an object on one of five
 * specific layers. It does this by resetting the static velocity state in gUIlast to "Stop" and
 * speed 0.
 */
using UnityEngine;

[System.Serializable]
public class PatoBackCollider : MonoBehaviour {
	
	private GameObject captainBoat;
	private gUIlast scriptGUIlast;
	
	public virtual void Start () {
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		scriptGUIlast = (gUIlast) captainBoat.GetComponent("gUIlast");
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void OnTriggerEnter (Collider collider) {
		if(collider!=null) {
			if(collider.gameObject.layer==10 || collider.gameObject.layer==14 || collider.gameObject.layer==21 || collider.gameObject.layer==22 || collider.gameObject.layer==23 ) {
				
				if(gUIlast.currentVelocity=="Back"){
					gUIlast.currentVelocity = "Stop";
					gUIlast.currentSpeed = 0;
				}
			}
		}
	}
}
