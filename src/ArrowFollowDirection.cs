using UnityEngine;

[System.Serializable]
public class ArrowFollowDirection : MonoBehaviour {
	public GameObject lookAt;
	[System.NonSerialized]
	public static GameObject lookAtAux;
	
	public ArrowFollowDirection ()
	{
	}

	/// <summary>
	/// Copies the shared static destination into this arrow, so every arrow can be pointed at one
	/// target set elsewhere.
	/// </summary>
	public virtual void  updateArrowDestination (){
		lookAt = lookAtAux;
	}

	public virtual void  getArrowDestination (){
		// Publishes this arrow's target to the static field that updateArrowDestination reads
		// back.
		lookAtAux = lookAt;
	}

	public virtual void  Start (){}

	public virtual void  Update (){
		if(lookAt != null){
			transform.LookAt(lookAt.transform.position,Vector3.up);
		
			// The 270 degree yaw offset turns the arrow model toward its target; without a target
			// the arrow keeps its direction.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 270, transform.eulerAngles.z);
		}
	}

	public virtual void  Main (){}
}
