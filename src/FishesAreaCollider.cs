/*
 * Any collider entering this trigger makes the FishesScript on BOAT MAIN create fishes; the
 * entering collider itself is not checked.
 */
using System;
using UnityEngine;

[Serializable]
public class FishesAreaCollider : MonoBehaviour
{
	[NonSerialized]
	public static bool thereIsObject;

	private FishesScript scriptFishesScript;

	public virtual void Start()
	{
		scriptFishesScript = (FishesScript)GameObject.Find("BOAT MAIN").GetComponent("FishesScript");
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		scriptFishesScript.createFishes();
	}

	public virtual void Main()
	{
	}
}
