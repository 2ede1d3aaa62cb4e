/*
 * Spins this object and the object named SIRENA_ROTATING about their local y axes at 200 degrees
 * per second, keeping both on this object's angle with x and z held at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class RotationLightSirena : MonoBehaviour
{
	private Vector3 localRotation;

	public virtual void Start()
	{
		localRotation = transform.localEulerAngles;
		GameObject.Find("SIRENA_ROTATING").transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0f);
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0f);
	}

	public virtual void Update()
	{
		GameObject.Find("SIRENA_ROTATING").transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + 200 * Time.deltaTime, 0f);
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + 200 * Time.deltaTime, 0f);
	}

	public virtual void Main()
	{
	}
}
