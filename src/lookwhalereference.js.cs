/*
 * Orbits this object about center around the world up axis at 2 degrees per second, pausing while
 * the static WaleScript.collision flag is true.
 */
using System;
using UnityEngine;

[Serializable]
public class lookWhaleReference : MonoBehaviour
{
	public Transform center;

	private WaleScript scriptWaleScript;

	public lookWhaleReference()
	{
	}

	public virtual void Start()
	{
		scriptWaleScript = (WaleScript)GameObject.Find("anim_wale4").GetComponent("WaleScript");
	}

	public virtual void Update()
	{
		if (!WaleScript.collision)
		{
			transform.RotateAround(center.position, Vector3.up, 2f * Time.deltaTime);
		}
	}

	public virtual void Main()
	{
	}
}
