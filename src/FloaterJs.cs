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
		Vector3 vector = this.transform.position + this.transform.TransformDirection(this.buoyancyCentreOffset);
		// Reaches 1 when the buoyancy point sits exactly at waterLevel and 0 at floatHeight above
		// it; floatHeight must not be zero.
		float num = 1f - (vector.y - this.waterLevel) / this.floatHeight;
		if (num > 0f)
		{
			// Caps the lift factor at 0.1, so a deeply submerged body gets at most a tenth of
			// gravity as upward push.
			if (num >= 0.1f)
			{
				num = 0.1f;
			}
			// Subtracting the vertical velocity times bounceDamp damps bobbing; a fast rise can
			// flip the force downward.
			Vector3 force = -Physics.gravity * (num - this.rigidbody.velocity.y * this.bounceDamp);
			this.rigidbody.AddForceAtPosition(force, vector);
		}
	}
	public virtual void Main()
	{
	}
}
