/*
 * Once amIOut is set, the ball grows uniformly by one scale unit per second until its x scale
 * reaches 4.
 */
using UnityEngine;

[System.Serializable]
public class CannonBallGrower : MonoBehaviour {
	public bool amIOut;
	private float scale;
	
	
	public CannonBallGrower ()
	{
	}

	public virtual void  Start (){
		scale = transform.localScale.x;
	}

	public virtual void  Update (){

		// Growth starts from the x scale read in Start; for example, scale 1 reaches 4 after about
		// 3 seconds.
		if(amIOut) if(!(transform.localScale.x >= 4))
		{
			scale = scale + 1 * Time.deltaTime;
			transform.localScale = new Vector3(scale,scale,scale);
		}
	}

	public virtual void  Main (){}
}
