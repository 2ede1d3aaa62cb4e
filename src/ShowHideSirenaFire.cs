/*
 * Raises this object inside its parent while MainGameLogic's fire flag is set and lowers it once
 * the flag clears, moving one step each frame. It also switches two named lights. isOpened records
 * which end was last reached. The lights turn on only when it is fully raised and turn off only
 * when it is fully lowered.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowHideSirenaFire : MonoBehaviour
{
	private bool isOpened;

	private bool isOpening;

	private bool isClosing;

	private GameObject mainGameLogic;

	private MainGameLogic scriptMainGameLogic;

	private GameObject directionalLight;

	private GameObject areaLight;

	public virtual void Start()
	{
		mainGameLogic = GameObject.FindWithTag("mainGameScript");
		scriptMainGameLogic = (MainGameLogic)mainGameLogic.GetComponent("MainGameLogic");
		directionalLight = GameObject.Find("Directional light-Pato");
		areaLight = GameObject.Find("Spotlight-Pato");
	}

	public virtual void Update()
	{
		if (MainGameLogic.thereIsFire)
		{
			if (!isOpened)
			{
				openSirena();
			}
			else
			{
				// The lights are set again every frame that the object stays raised.
				directionalLight.SetActive(true);
				areaLight.SetActive(true);
			}
		}
		else if (isOpened)
		{
			closeSirena();
		}
		else
		{
			directionalLight.SetActive(false);
			areaLight.SetActive(false);
		}
	}

	public virtual void openSirena()
	{
		isOpening = true;
		// Height is read in the parent's space. At 1 unit per second, going from the lower limit
		// of -0.766 to 0.718 takes about 1.48 seconds.
		if (transform.parent.transform.InverseTransformPoint(transform.position).y < 0.718f)
		{
			transform.Translate(Vector3.up * Time.deltaTime * 1f, transform.parent.transform);
			return;
		}
		isOpening = false;
		isOpened = true;
	}

	public virtual void closeSirena()
	{
		isClosing = true;
		// Moves down at the same speed until local y reaches -0.766, and only then clears isOpened
		// so the lights can turn off.
		if (transform.parent.transform.InverseTransformPoint(transform.position).y > -0.766f)
		{
			transform.Translate(-Vector3.up * Time.deltaTime * 1f, transform.parent.transform);
			return;
		}
		isClosing = false;
		isOpened = false;
	}

	public virtual void Main()
	{
	}
}
