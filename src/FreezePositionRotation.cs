/*
 * Locks the rigidbody's position on all axes and its rotation on X and Y, leaving only Z rotation
 * free. The constraints are set again every frame, so changes made elsewhere are overwritten.
 */
using System;
using UnityEngine;
[Serializable]
public class FreezePositionRotation : MonoBehaviour
{
	public FreezePositionRotation()
	{
	}
	public virtual void Start()
	{
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}
	public virtual void Update()
	{
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}
	public virtual void Main()
	{
	}
}
