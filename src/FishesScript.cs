/*
 * Spawns a random school of fish around this object: createFishes schedules between 1 and 29
 * delayed createFish calls, and each call either places one of three prefab types at a random
 * offset or places nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class FishesScript : MonoBehaviour
{
	public Transform Fish1;
	public Transform Fish2;
	public Transform Fish3;
	public FishesScript()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void createFishes()
	{
		// Integer Range excludes its upper bound, so 1 to 29 fish. Call i fires at i * 0.5 s, so 3
		// fish arrive at 0.5, 1.0 and 1.5 s.
		int fishCount = UnityEngine.Random.Range(1, 30);
		for (int i = 1; i <= fishCount; i++)
		{
			this.Invoke("createFish", i * 0.5f);
		}
	}
	public virtual void createFish()
	{
		Vector2 spawnPoint = UnityEngine.Random.insideUnitCircle * 15f;
		Transform fish = null;
		// Only points in the upper half of the circle spawn, so about half the scheduled calls
		// create no fish.
		if (spawnPoint.y > 0f)
		{
			// The circle's x and y become local x and z, shifted by 12 and -40, at a fixed depth
			// of 18 below.
			Vector3 position = this.transform.TransformPoint(new Vector3(spawnPoint.x + 12f, -18f, spawnPoint.y - 40f));
			int fishType = UnityEngine.Random.Range(1, 4);
			if (fishType == 1)
			{
				fish = (Transform)UnityEngine.Object.Instantiate(this.Fish1, position, this.transform.rotation);
			}
			else if (fishType == 2)
			{
				fish = (Transform)UnityEngine.Object.Instantiate(this.Fish2, position, this.transform.rotation);
			}
			else if (fishType == 3)
			{
				fish = (Transform)UnityEngine.Object.Instantiate(this.Fish3, position, this.transform.rotation);
			}
			fish.localEulerAngles = new Vector3(0f, this.transform.localEulerAngles.y + 140f, 90f);
		}
	}
	public virtual void Main()
	{
	}
}
