/*
 * Acts as a trigger on an island that aims the shared navigation arrow at this island when the
 * captain's boat enters it. Start caches the game logic, the object tagged Pato and the GUI
 * script. Entry then checks MainGameLogic's static fire flag and destination along with which
 * character is aboard. FindCamera picks the camera for the current view.
 */
using System;
using UnityEngine;

[Serializable]
public class SetArrowToIsland : MonoBehaviour
{
	private GameObject mainGameLogic;

	private GameObject captainPato;

	private ArrowFollowDirection scriptArrowFollowDirection;

	private MainGameLogic scriptMainGameLogic;

	private gUIlast scriptGUI;

	/// <summary>
	/// Walks the whole hierarchy under this trigger's parent, the parent included, and returns the
	/// first object with the tag, or null if none has it.
	/// </summary>
	public virtual GameObject getChildren(string tag)
	{
		Component[] transforms = transform.parent.transform.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < transforms.Length; i++)
		{
			if (transforms[i].tag == tag)
			{
				return transforms[i].gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches the Pato object's hierarchy instead, so captainPato must already be set by Start.
	/// </summary>
	public virtual GameObject isBoatChildren(string tag)
	{
		Component[] transforms = captainPato.transform.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < transforms.Length; i++)
		{
			if (transforms[i].tag == tag)
			{
				return transforms[i].gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches the same parent hierarchy as getChildren and returns its result in the same way.
	/// </summary>
	public virtual GameObject isIslandChildren(string tag)
	{
		Component[] transforms = transform.parent.transform.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < transforms.Length; i++)
		{
			if (transforms[i].tag == tag)
			{
				return transforms[i].gameObject;
			}
		}
		return null;
	}

	public virtual void Start()
	{
		mainGameLogic = GameObject.FindWithTag("mainGameScript");
		scriptMainGameLogic = (MainGameLogic)mainGameLogic.GetComponent("MainGameLogic");
		captainPato = GameObject.FindWithTag("Pato");
		scriptGUI = (gUIlast)GetComponent("gUIlast");
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Only colliders whose parent is tagged CaptainBoat count, so children of the boat trigger
	/// this, not the boat's root.
	/// </summary>
	public virtual void OnTriggerEnter(Collider collider)
	{
		if (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat")
		{
			if (isIslandChildren("character") != null)
			{
				isIslandChildren("character").animation.Play("standing START");
			}
			// With no fire, the arrow turns here in two cases: the boat is empty and this island
			// has a character to collect, or the boat carries a character and this island's name
			// equals MainGameLogic.islandDestination.
			if (!MainGameLogic.thereIsFire && ((isBoatChildren("character") == null && getChildren("character") != null) || (isBoatChildren("character") != null && MainGameLogic.islandDestination == transform.parent.name)))
			{
				GameObject arrowFollowDirection = GameObject.Find("ARROW_FOLLOW_DIRECTION");
				scriptArrowFollowDirection = (ArrowFollowDirection)arrowFollowDirection.GetComponent("ArrowFollowDirection");
				if (transform.parent.name == "ISLA CARRIBE group")
				{
					// The Caribbean group is aimed at its islandCenter child rather than at the
					// group object.
					scriptArrowFollowDirection.lookAt = transform.parent.transform.Find("islandCenter").gameObject;
				}
				else
				{
					scriptArrowFollowDirection.lookAt = transform.parent.gameObject;
				}
			}
		}
	}

	public virtual void OnTriggerStay(Collider collider)
	{
		if (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat" && isIslandChildren("character") != null)
		{
		}
	}

	/// <summary>
	/// Uses the character camera when there is no GUI script or the view is "3PV", and the boat
	/// camera otherwise; it falls back to the boat camera if the first lookup finds nothing, and
	/// can still return null.
	/// </summary>
	public virtual GameObject FindCamera()
	{
		GameObject cameraObject = null;
		if (scriptGUI == null || gUIlast.cameraView == "3PV")
		{
			cameraObject = GameObject.FindWithTag("timone_camera_character");
		}
		else
		{
			cameraObject = GameObject.FindWithTag("camera_boat");
		}
		if (cameraObject == null)
		{
			cameraObject = GameObject.FindWithTag("camera_boat");
		}
		return cameraObject;
	}

	public virtual void Main()
	{
	}
}
