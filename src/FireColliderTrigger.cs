/*
 * Puts out a fire when particles hit it. Start caches the child emitters and the fire-button
 * groups of both cameras. While the outer core still emits, each particle collision lowers the
 * emission of all three emitters and the particle cap of Big_Fire. Once the smoke's minimum
 * emission reaches zero, it restores full values, stops emission, clears
 * MainGameLogic.thereIsFire, hides navigation info and brings back the cannon controls.
 */
using System;
using UnityEngine;

[Serializable]
public class FireColliderTrigger : MonoBehaviour
{
	private Transform fireOuterCore;

	private Transform fireInnerCore;

	private Transform fireSmoke;

	private Transform fire2;

	private MainGameLogic scriptMainGameLogic;

	private gUIlast scriptGUI;

	private GameObject captainBoat;

	private GameObject fireShootButton3PVA;

	private GameObject fireShootButton1PVA;

	private GameObject fireShootButton3PVB;

	private GameObject fireShootButton1PVB;

	public virtual void Start()
	{
		scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		scriptGUI = (gUIlast)captainBoat.GetComponent("gUIlast");
		fireOuterCore = transform.FindChild("OuterCore");
		fireInnerCore = transform.FindChild("InnerCore");
		fireSmoke = transform.FindChild("smoke");
		fire2 = transform.FindChild("Big_Fire");
		// GameObject.Find returns only active objects, so any group hidden at this point stays
		// null, which is why OnParticleCollision checks each one.
		fireShootButton3PVA = GameObject.Find("CameraCharacter/interface_cannon/button cannon fire group");
		fireShootButton3PVB = GameObject.Find("CameraCharacter/interface_cannon/Cannon force group");
		fireShootButton1PVA = GameObject.Find("CameraBoat-last/interface_cannon/button cannon fire group");
		fireShootButton1PVB = GameObject.Find("CameraBoat-last/interface_cannon/Cannon force group");
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Hides the renderer of each object with the given tag, then the ARROW_FOLLOW_DIRECTION
	/// object.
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
		arrowFollowDirection.renderer.enabled = false;
	}

	public virtual void OnParticleCollision(GameObject other)
	{
		// After emission has been switched off below, further collisions are ignored.
		if (!fireOuterCore.particleEmitter.emit)
		{
			return;
		}
		// Each hit takes 0.1 off every emission limit and 20 off Big_Fire's cap; from a smoke
		// minimum of 200, about 2000 hits are needed before the branch below runs.
		if (fireSmoke.particleEmitter.minEmission > 0)
		{
			fireOuterCore.particleEmitter.minEmission = fireOuterCore.particleEmitter.minEmission - 0.1f;
			fireInnerCore.particleEmitter.minEmission = fireInnerCore.particleEmitter.minEmission - 0.1f;
			fireSmoke.particleEmitter.minEmission = fireSmoke.particleEmitter.minEmission - 0.1f;
			fireOuterCore.particleEmitter.maxEmission = fireOuterCore.particleEmitter.maxEmission - 0.1f;
			fireInnerCore.particleEmitter.maxEmission = fireInnerCore.particleEmitter.maxEmission - 0.1f;
			fireSmoke.particleEmitter.maxEmission = fireSmoke.particleEmitter.maxEmission - 0.1f;
			fire2.particleSystem.maxParticles -= 20;
			return;
		}
		// Full-strength values are written back before emission stops, so the emitters hold them
		// if emission is switched on again.
		fireOuterCore.particleEmitter.minEmission = 60f;
		fireInnerCore.particleEmitter.minEmission = 60f;
		fireSmoke.particleEmitter.minEmission = 200f;
		fireOuterCore.particleEmitter.maxEmission = 60f;
		fireInnerCore.particleEmitter.maxEmission = 60f;
		fireSmoke.particleEmitter.maxEmission = 200f;
		fire2.particleSystem.maxParticles = 3000;
		fire2.gameObject.SetActive(false);
		fireOuterCore.particleEmitter.emit = false;
		fireInnerCore.particleEmitter.emit = false;
		fireSmoke.particleEmitter.emit = false;
		MainGameLogic.thereIsFire = false;
		disableNavigationInfo("navigation_info");
		// The button is looked up under whichever camera FindCamera returns for the current view.
		Transform cannonOpenButton = FindCamera().transform.Find("interface_cannon/button cannon open group/button cannon open");
		cannonOpenButton.renderer.material = scriptMainGameLogic.getMaterial("CANNON");
		// The fire buttons of both views are shown again, whichever view is active.
		if (fireShootButton3PVA != null)
		{
			fireShootButton3PVA.SetActive(true);
		}
		if (fireShootButton3PVB != null)
		{
			fireShootButton3PVB.SetActive(true);
		}
		if (fireShootButton1PVA != null)
		{
			fireShootButton1PVA.SetActive(true);
		}
		if (fireShootButton1PVB != null)
		{
			fireShootButton1PVB.SetActive(true);
		}
	}

	/// <summary>
	/// Same camera choice as DragRigidbody.FindCamera, but returns the GameObject, which is null if
	/// neither tag is found.
	/// </summary>
	public virtual GameObject FindCamera()
	{
		GameObject result = null;
		if (scriptGUI == null || gUIlast.cameraView == "3PV")
		{
			result = GameObject.FindWithTag("timone_camera_character");
		}
		else
		{
			result = GameObject.FindWithTag("camera_boat");
		}
		if (result == null)
		{
			result = GameObject.FindWithTag("camera_boat");
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
