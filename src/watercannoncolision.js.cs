/*
 * Logs the name of each object reported by particle collisions sent to this component; its other
 * hooks are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterCannonCollision : MonoBehaviour
{
	public WaterCannonCollision()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnParticleCollision(GameObject other)
	{
		Debug.Log("Particle Name:" + other.name);
	}

	public virtual void Main()
	{
	}
}
