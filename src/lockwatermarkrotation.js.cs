/*
 * Keeps this object level under its parent: each frame its rotation becomes the parent's yaw
 * alone, dropping pitch and roll. Start logs the starting Euler angles.
 */
using System;
using UnityEngine;

[Serializable]
public class lockWatermarkRotation : MonoBehaviour
{
	public lockWatermarkRotation()
	{
	}

	public virtual void Start()
	{
		Debug.Log("AAAAAAAAAAAAAAAA:" + transform.rotation.eulerAngles.x + "," + transform.rotation.eulerAngles.y + "," + transform.rotation.eulerAngles.z);
	}

	public virtual void Update()
	{
		transform.rotation = Quaternion.Euler(0f, transform.parent.rotation.eulerAngles.y, 0f);
	}

	public virtual void Main()
	{
	}
}
