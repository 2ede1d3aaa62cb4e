/*
 * Trigger that lets a cannon ball float once it has left the cannon: when a CannonBall-tagged
 * collider enters, its FloaterJs is enabled only if its CannonBallGrower has amIOut set.
 */
using UnityEngine;

[System.Serializable]
public class BallContactTrigger : MonoBehaviour {
	private FloaterJs scriptFloater;
	private CannonBallGrower scriptGrower;
	
	public BallContactTrigger ()
	{
	}

	public virtual void  Start (){
	}

	public virtual void  OnTriggerEnter (Collider collider){
		if(collider.gameObject.tag =="CannonBall")
		{
			scriptFloater = ((FloaterJs)(collider.GetComponent("FloaterJs")));
			scriptGrower = ((CannonBallGrower)(collider.GetComponent("CannonBallGrower")));
			if(scriptGrower.amIOut)
				scriptFloater.enabled = true;
		}
	}

	public virtual void  Update (){
	}

	public virtual void  Main (){}
}
