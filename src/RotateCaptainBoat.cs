/*
 * Each frame reads this object's rigidbody spin in its own local axes and logs it; when the spin
 * about local x is above 1 radian per second, it turns the object tagged CaptainBoat about its y
 * axis.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateCaptainBoat : MonoBehaviour
{
	private GameObject captainBoat;

	private Vector3 localAngularVelocity;

	public virtual void Start()
	{
		captainBoat = GameObject.FindWithTag("CaptainBoat");
	}

	public virtual void Update()
	{
		localAngularVelocity = transform.InverseTransformDirection(rigidbody.angularVelocity);
		Debug.Log("Timone Angular Velocity:" + localAngularVelocity.x + "," + localAngularVelocity.y + "," + localAngularVelocity.z);
		if (Mathf.Abs(localAngularVelocity.x) > 1f)
		{
			captainBoat.transform.Rotate(0f, transform.rotation.y, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
