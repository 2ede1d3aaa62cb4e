/*
 * Acts as a trigger on an island that fills in and shows the navigation interface under the active
 * camera when the captain's boat arrives empty and a character waits on the island. The interface
 * is hidden again when the boat leaves empty. setNavigationInfo sets the materials and the arrow
 * target. activeNavigationInfo and disableNavigationInfo switch renderers by tag. Start must run
 * first to cache Pato, the GUI script and MainGameLogic.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowNavigationInfo : MonoBehaviour
{
	private GameObject captainPato;

	private ArrowFollowDirection scriptArrowFollowDirection;

	private gUIlast scriptGUI;

	private MainGameLogic scriptMainGameLogic;

	/// <summary>
	/// Returns the first object with the tag in the Pato hierarchy, Pato included, or null.
	/// </summary>
	public virtual GameObject getChildrenPato(string tag)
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
	/// Returns the first object with the tag under this trigger's parent, the parent included, or
	/// null.
	/// </summary>
	public virtual GameObject getChildren(string tag)
	{
		Component[] transforms = transform.parent.GetComponentsInChildren(typeof(Transform));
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
	/// Finds navigation_top, navigation_bottom, navigation_arrow and ARROW_FOLLOW_DIRECTION under
	/// INTERFACE_Baked on the camera that FindCamera returns.
	/// </summary>
	public virtual void setNavigationInfo()
	{
		GameObject cameraObject = null;
		Transform navigationTop = null;
		Transform navigationArrow = null;
		Transform navigationBottom = null;
		Transform arrowFollowDirection = null;
		cameraObject = FindCamera();
		navigationTop = cameraObject.transform.Find("INTERFACE_Baked/navigation_top");
		navigationBottom = cameraObject.transform.Find("INTERFACE_Baked/navigation_bottom");
		navigationArrow = cameraObject.transform.Find("INTERFACE_Baked/navigation_arrow");
		arrowFollowDirection = cameraObject.transform.Find("INTERFACE_Baked/ARROW_FOLLOW_DIRECTION");
		// Only when the boat is empty: the bottom panel gets the material named after the island,
		// the top gets the character's material, and the arrow is set to 90 degrees about z.
		if (getChildrenPato("character") == null)
		{
			navigationBottom.renderer.material = scriptMainGameLogic.getMaterial(transform.parent.gameObject.name);
			navigationArrow.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			// Needs a "character" under the island; OnTriggerEnter checks for one before it calls
			// this.
			navigationTop.renderer.material = scriptMainGameLogic.getMaterial(getChildren("character").gameObject.name);
			scriptArrowFollowDirection = (ArrowFollowDirection)arrowFollowDirection.GetComponent("ArrowFollowDirection");
			// The follow arrow is aimed at this island's reorientateArrowArea child.
			scriptArrowFollowDirection.lookAt = transform.parent.transform.Find("reorientateArrowArea").gameObject;
		}
	}

	/// <summary>
	/// Turns on the renderers of active objects with the tag, then the ARROW_FOLLOW_DIRECTION
	/// renderer if an active object has that name.
	/// </summary>
	public virtual void activeNavigationInfo(string tag)
	{
		GameObject[] navigationObjects = GameObject.FindGameObjectsWithTag(tag);
		for (int i = 0; i < navigationObjects.Length; i++)
		{
			if (navigationObjects[i].tag == tag)
			{
				navigationObjects[i].renderer.enabled = true;
			}
		}
		GameObject arrowFollowDirection = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		if (arrowFollowDirection != null)
		{
			arrowFollowDirection.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Mirrors activeNavigationInfo and turns off the same renderers.
	/// </summary>
	public virtual void disableNavigationInfo(string tag)
	{
		GameObject[] navigationObjects = GameObject.FindGameObjectsWithTag(tag);
		for (int i = 0; i < navigationObjects.Length; i++)
		{
			if (navigationObjects[i].tag == tag)
			{
				navigationObjects[i].renderer.enabled = false;
			}
		}
		GameObject arrowFollowDirection = GameObject.Find("ARROW_FOLLOW_DIRECTION");
		if (arrowFollowDirection != null)
		{
			arrowFollowDirection.renderer.enabled = false;
		}
	}

	public virtual void Start()
	{
		captainPato = GameObject.FindWithTag("Pato");
		scriptGUI = (gUIlast)GetComponent("gUIlast");
		scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		// Shows the interface only when all of these hold: the boat enters, there is no fire, this
		// island has a character, and the boat carries none.
		if (collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat" && !MainGameLogic.thereIsFire && getChildren("character") != null && getChildrenPato("character") == null)
		{
			setNavigationInfo();
			activeNavigationInfo("navigation_info");
		}
	}

	public virtual void OnTriggerExit(Collider collider)
	{
		// Unlike entry, exit does not check for an island character, so the boat leaving any such
		// trigger empty hides the interface.
		if (collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat" && !MainGameLogic.thereIsFire && getChildrenPato("character") == null)
		{
			disableNavigationInfo("navigation_info");
		}
	}

	/// <summary>
	/// Uses the character camera when there is no GUI script or the view is "3PV", and the boat
	/// camera otherwise; it falls back to the boat camera and can still return null.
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
