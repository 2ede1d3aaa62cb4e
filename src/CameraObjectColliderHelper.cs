/*
 * Trigger probe that sets the static collisioned flag while it touches an object on layers 10, 14,
 * 21, 22, 23 or 26. CameraFollow3PV reads this flag to hold the camera back.
 */
using UnityEngine;

[System.Serializable]
public class CameraObjectColliderHelper : MonoBehaviour {
	[System.NonSerialized]
	public static bool collisioned;
	
	public CameraObjectColliderHelper ()
	{
	}

	static CameraObjectColliderHelper ()
	{
	}

	public virtual void  Start (){
		
	}

	public virtual void  Update (){
	}

	public virtual void  OnTriggerEnter (Collider other){
		if((other.gameObject.layer == 10) || (other.gameObject.layer == 14) || (other.gameObject.layer == 26) ||
			(other.gameObject.layer == 21) || (other.gameObject.layer == 22) || (other.gameObject.layer == 23))
		{
			collisioned=true;
		}
	}

	/// <summary>
	/// The flag is one bool, not a count, so leaving any one such collider clears it.
	/// </summary>
	public virtual void  OnTriggerExit (Collider other){
		if((other.gameObject.layer == 10) || (other.gameObject.layer == 14) || (other.gameObject.layer == 26) ||
			(other.gameObject.layer == 21) || (other.gameObject.layer == 22) || (other.gameObject.layer == 23))
		collisioned = false;
		
	}

	public virtual void  Main (){}
}
