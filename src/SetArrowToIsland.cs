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
	/// Returns the first object under this trigger's parent, depth first and including the parent
	/// itself, whose tag matches; null if none.
	/// </summary>
	public virtual GameObject getChildren(string tag)
	{
		Component[] transforms = transform.parent.transform.GetComponentsInChildren(typeof(Transform));
		Component[] array = transforms;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].tag == tag)
			{
				GameObject result = array[i].gameObject;
				return result;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search under the captain (tag Pato), which tells whether the boat already carries a
	/// character.
	/// </summary>
	public virtual GameObject isBoatChildren(string tag)
	{
		Component[] transforms = captainPato.transform.GetComponentsInChildren(typeof(Transform));
		Component[] array = transforms;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].tag == tag)
			{
				GameObject result = array[i].gameObject;
				return result;
			}
		}
		return null;
	}

	public virtual GameObject isIslandChildren(string tag)
	{
		Component[] transforms = transform.parent.transform.GetComponentsInChildren(typeof(Transform));
		Component[] array = transforms;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].tag == tag)
			{
				GameObject result = array[i].gameObject;
				return result;
			}
		}
		return null;
	}

	public virtual void Start()
	{
		mainGameLogic = GameObject.FindWithTag("mainGameScript");
		// Requires a mainGameScript-tagged object that has a MainGameLogic; otherwise Start
		// throws.
		scriptMainGameLogic = (MainGameLogic)mainGameLogic.GetComponent("MainGameLogic");
		captainPato = GameObject.FindWithTag("Pato");
		scriptGUI = (gUIlast)GetComponent("gUIlast");
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		GameObject gameObject = null;
		// The boat's colliders are children of the CaptainBoat object, so the tag is checked on
		// the parent.
		if (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat")
		{
			if (isIslandChildren("character") != null)
			{
				isIslandChildren("character").animation.Play("standing START");
			}
			// No redirection during a fire. Otherwise the arrow is re-aimed either when the boat
			// is empty and this island has a character to pick up, or when the boat carries one
			// and this island is the destination.
			if (!MainGameLogic.thereIsFire && ((isBoatChildren("character") == null && getChildren("character") != null) || (isBoatChildren("character") != null && MainGameLogic.islandDestination == transform.parent.name)))
			{
				gameObject = GameObject.Find("ARROW_FOLLOW_DIRECTION");
				scriptArrowFollowDirection = (ArrowFollowDirection)gameObject.GetComponent("ArrowFollowDirection");
				// This island is aimed at a child named islandCenter rather than at the group
				// root; the child must exist or Find returns null and this throws.
				if (transform.parent.name == "ISLA CARRIBE group")
				{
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
		GameObject gameObject = null;
		if (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat" && isIslandChildren("character") != null)
		{
		}
	}

	public virtual GameObject FindCamera()
	{
		GameObject gameObject = null;
		// Without a gUIlast on this object, the third-person camera is always tried first.
		if (scriptGUI == null || gUIlast.cameraView == "3PV")
		{
			gameObject = GameObject.FindWithTag("timone_camera_character");
		}
		else
		{
			gameObject = GameObject.FindWithTag("camera_boat");
		}
		// If that tag is missing, falls back to the boat camera; the result can still be null.
		if (gameObject == null)
		{
			gameObject = GameObject.FindWithTag("camera_boat");
		}
		return gameObject;
	}

	public virtual void Main()
	{
	}
}
