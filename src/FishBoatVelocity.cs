/*
 * Each frame copies the velocity of the CaptainBoat object's Rigidbody onto this object's own
 * Rigidbody, if it has one.
 */
using System;
using UnityEngine;

[Serializable]
public class FishBoatVelocity : MonoBehaviour
{
	private GameObject captainBoat;

	public virtual void Start()
	{
		captainBoat = GameObject.FindWithTag("CaptainBoat");
	}

	public virtual void Update()
	{
		if (rigidbody)
		{
			rigidbody.velocity = captainBoat.rigidbody.velocity;
		}
	}

	public virtual void Main()
	{
	}
}
