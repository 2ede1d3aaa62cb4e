/*
 * Swings this object's parent in an arc and destroys it, unless the parent is FISH_1, FISH_2 or
 * FISH_3. Start turns the parent 180 degrees about this object's local z axis through its local
 * point (0, -10, 0). Update keeps turning it, and any trigger other than FishesArea destroys it at
 * once.
 */
using System;
using UnityEngine;

[Serializable]
public class FishCollision : MonoBehaviour
{
	public virtual void Start()
	{
		if (transform.parent.name != "FISH_1" && transform.parent.name != "FISH_2" && transform.parent.name != "FISH_3")
		{
			transform.parent.transform.RotateAround(transform.TransformPoint(new Vector3(0, -10, 0)), transform.TransformDirection(new Vector3(0, 0, 1)), 180f);
			Debug.Log("Inicial localRot: " + transform.parent.transform.localEulerAngles.x + "," + transform.parent.transform.localEulerAngles.y + "," + transform.parent.transform.localEulerAngles.z);
		}
	}

	public virtual void Update()
	{
		if (transform.parent.name != "FISH_1" && transform.parent.name != "FISH_2" && transform.parent.name != "FISH_3")
		{
			transform.parent.transform.RotateAround(transform.TransformPoint(new Vector3(0, -10, 0)), transform.TransformDirection(new Vector3(0, 0, 1)), Time.deltaTime * 40);
			// At 40 degrees per second the 19-degree window lasts about 0.47 s, so it is skipped
			// only if one frame takes longer than that.
			if (transform.parent.transform.localEulerAngles.z < 269 && transform.parent.transform.localEulerAngles.z > 250)
			{
				UnityEngine.Object.Destroy(transform.parent.gameObject);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if (transform.parent.name != "FISH_1" && transform.parent.name != "FISH_2" && transform.parent.name != "FISH_3" && collider != null && collider.name != "FishesArea")
		{
			UnityEngine.Object.Destroy(transform.parent.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
