/*
 * While the C4D Animation Take clip plays, drives the rigidbody by clip time rounded to
 * hundredths: from 11.99 it moves along the local -X direction taken at Start, and at 0.77 it
 * stops.
 */
using System;
using UnityEngine;

[Serializable]
public class moveCharacterAnim1 : MonoBehaviour
{
	private Vector3 animTake;

	public moveCharacterAnim1()
	{
	}

	public virtual void Start()
	{
		animTake = transform.TransformDirection(new Vector3(-0.78293335f, 0f, 0f));
	}

	/// <summary>
	/// Rounds to two decimals, e.g. 0.7712 becomes 77.12, then 77, then 0.77.
	/// </summary>
	public virtual float roundToTwo2(float num)
	{
		return Mathf.Round(num * 100f) / 100f;
	}

	public virtual void Update()
	{
		if (!animation.isPlaying)
		{
			return;
		}
		Debug.Log("TIME:" + roundToTwo2(animation["C4D Animation Take"].time) + "//");
		if (roundToTwo2(animation["C4D Animation Take"].time) >= roundToTwo2(11.99f))
		{
			Debug.Log("WAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAALK");
			rigidbody.velocity = animTake;
		}
		if (roundToTwo2(animation["C4D Animation Take"].time) == 0.77f)
		{
			rigidbody.velocity = new Vector3(0f, 0f, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
