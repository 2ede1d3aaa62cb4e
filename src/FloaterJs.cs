/*
 * Each physics step, pushes the rigidbody up at an offset buoyancy centre whenever that point is
 * less than floatHeight above waterLevel, scaled by depth and damped by vertical velocity.
 */
using System;
using UnityEngine;
[Serializable]
public class FloaterJs : MonoBehaviour
{
	public float waterLevel;
	public float floatHeight;
	public Vector3 buoyancyCentreOffset;
	public float bounceDamp;
	public FloaterJs()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void FixedUpdate()
	{
		Vector3 buoyancyCentre = this.transform.position + this.transform.TransformDirection(this.buoyancyCentreOffset);
		float forceFactor = 1f - (buoyancyCentre.y - this.waterLevel) / this.floatHeight;
		if (forceFactor > 0f)
		{
			// This caps the lift factor at 0.1 however deep the point sinks.
			if (forceFactor >= 0.1f)
			{
				forceFactor = 0.1f;
			}
			Vector3 force = -Physics.gravity * (forceFactor - this.rigidbody.velocity.y * this.bounceDamp);
			this.rigidbody.AddForceAtPosition(force, buoyancyCentre);
		}
	}
	public virtual void Main()
	{
	}
}
