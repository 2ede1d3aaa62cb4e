/*
 * Casts a ray through the main camera from the first touch each frame and shows the name of the
 * last object hit on an on-screen button. The button reads "none" until a touch hits something.
 */
using System;
using UnityEngine;

[Serializable]
public class TurnSteeringWheel : MonoBehaviour
{
	private string nameObject;

	public TurnSteeringWheel()
	{
		nameObject = "none";
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			RaycastHit hit = default(RaycastHit);
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
			{
				// hit.transform is the body's, or the collider's when it has no rigidbody.
				nameObject = hit.transform.gameObject.name;
			}
		}
	}

	public virtual void OnGUI()
	{
		// The button's click result is ignored, so it serves only as a text display.
		GUI.Button(new Rect(10f, 50f, 100f, 40f), nameObject);
	}

	public virtual void Main()
	{
	}
}
