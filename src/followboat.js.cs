/*
 * Each frame, snaps this object onto the CaptainBoat-tagged object, copying its x, its z and its
 * rotation while pinning height at 7.01.
 */
using System;
using UnityEngine;

[Serializable]
public class followBoat : MonoBehaviour
{
	private GameObject captainBoat;

	public followBoat()
	{
	}

	public virtual void Start()
	{
		captainBoat = GameObject.FindWithTag("CaptainBoat");
	}

	public virtual void Update()
	{
		transform.position = new Vector3(captainBoat.transform.position.x, 7.01f, captainBoat.transform.position.z);
		transform.rotation = captainBoat.transform.rotation;
	}

	public virtual void Main()
	{
	}
}
