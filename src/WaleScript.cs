/*
 * Faces reference while orbiting center at 2 degrees per second, and pauses the orbit while the
 * boat or PATO_BKP is inside its trigger. collision is static, so that pause applies to every
 * instance. Between animations a timer counts down, after which each frame has a small random
 * chance to start the fountain and play lanza_sombrero.
 */
using System;
using UnityEngine;

[Serializable]
public class WaleScript : MonoBehaviour
{
	public Transform center;

	public Transform reference;

	private float randNum;

	private float timeAnim;

	private bool first;

	public static bool collision;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		randNum = UnityEngine.Random.value;
		transform.LookAt(reference.position);
		if (!collision)
		{
			transform.RotateAround(center.position, Vector3.up, 2 * Time.deltaTime);
		}
		// timeAnim grows in real time on the first frame and while the animation plays, then
		// drains 20 times faster. For example, a 2-second animation gives a 0.1-second wait.
		if (first && !animation.isPlaying)
		{
			timeAnim -= Time.deltaTime * 20;
			if (timeAnim > 0)
			{
				return;
			}
			transform.FindChild("Water Fountain").particleEmitter.emit = false;
			timeAnim = 0;
			// randNum is drawn each frame, so this is roughly a 0.5% chance per frame, or about
			// once every 3.3 seconds on average at 60 frames per second.
			if (randNum > 0f && randNum < 0.005f)
			{
				transform.FindChild("Water Fountain").particleEmitter.emit = true;
				animation.Play("lanza_sombrero");
			}
		}
		else
		{
			first = true;
			timeAnim += Time.deltaTime;
		}
	}

	public virtual void OnTriggerStay(Collider collider)
	{
		// && binds tighter than ||, so either a collider named PATO_BKP or a collider whose parent
		// is tagged CaptainBoat sets the flag.
		if (collider != null && collider.name == "PATO_BKP" || (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat"))
		{
			collision = true;
		}
	}

	public virtual void OnTriggerExit(Collider collider)
	{
		if (collider != null && collider.name == "PATO_BKP" || (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat"))
		{
			collision = false;
		}
	}

	public virtual void Main()
	{
	}
}
