/*
 * Drives the captain's steering-wheel animations from the boat's turning speed once the intro
 * animation has played. Right and left turns use mirrored logic: a clip starts when local yaw
 * speed passes 0.05, freezes after 0.85 seconds of play and resumes when the turn eases.
 */
using UnityEngine;

public class CaptainController : MonoBehaviour {
		
	GameObject CaptainBoat;
	
	Vector3 localangularvelocity;
	
	bool righting;
	bool lefting;
	
	float rightingCounter;
	float leftingCounter;
	
	waitFinishAnimation scriptWaitFinishAnimation;
	
	public void Start () {
		CaptainBoat = GameObject.FindWithTag("CaptainBoat");
		scriptWaitFinishAnimation = (waitFinishAnimation)GameObject.Find ("isla_faro_v6").GetComponent("waitFinishAnimation") ;
		righting = false;		
		lefting = false;
	}
	
	private CharacterState _characterState;	
	public void Update () {
			
		
		
		if(scriptWaitFinishAnimation.playedOnce)
		{
			
			localangularvelocity = CaptainBoat.transform.InverseTransformDirection(CaptainBoat.rigidbody.angularVelocity);
						
			if(rightingCounter <= 0 && !righting && (localangularvelocity.y >= 0.05f))
			{
				
				animation.Stop("anim_char_captain_timon_R");
				animation.Stop("anim_char_captain_timon_L");
				animation.Play("anim_char_captain_timon_R");
				righting = true;
				rightingCounter = 0;
			}
			
			if(righting && animation["anim_char_captain_timon_R"].speed == 1)
				rightingCounter += Time.deltaTime;
			
			// Speed 0 holds the wheel at its turned pose, and the counter stops growing because it
			// advances only at speed 1.
			if(righting && rightingCounter >= 0.85f)
				animation["anim_char_captain_timon_R"].speed = 0;
			
			if(righting == true && localangularvelocity.y < 0.05f && rightingCounter >= 0.85f)
			{
				animation["anim_char_captain_timon_R"].speed = 1;
				righting = false;
			}
		
			// The counter drains while idle, so after a full 0.85 second hold a new right turn
			// cannot restart the clip for about 0.85 seconds.
			if(!righting && rightingCounter > 0)
				rightingCounter -= Time.deltaTime;
			
			if(leftingCounter <= 0 && !lefting && (localangularvelocity.y <= -0.05f))
			{
				
				animation.Stop("anim_char_captain_timon_L");
				animation.Stop("anim_char_captain_timon_R");
				animation.Play("anim_char_captain_timon_L");
				lefting = true;
				leftingCounter = 0;
			}
			
			if(lefting && animation["anim_char_captain_timon_L"].speed == 1)
				leftingCounter += Time.deltaTime;
			
			if(lefting && leftingCounter >= 0.85f)
				animation["anim_char_captain_timon_L"].speed = 0;
			
			if(lefting == true && localangularvelocity.y > -0.05f && leftingCounter >= 0.85f)
			{
				animation["anim_char_captain_timon_L"].speed = 1;
				lefting = false;
			}
			
			if(!lefting && leftingCounter > 0)
				leftingCounter -= Time.deltaTime;

		}
	}
}
