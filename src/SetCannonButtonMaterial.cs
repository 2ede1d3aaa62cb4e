/*
 * Each frame shows the WATERCANNON material from MainGameLogic while its static fire flag is set,
 * and the CANNON material otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class SetCannonButtonMaterial : MonoBehaviour
{
	private MainGameLogic scriptMainGameLogic;

	public virtual void Start()
	{
		scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
	}

	public virtual void Update()
	{
		if (MainGameLogic.thereIsFire)
		{
			// The material is compared before it is assigned, so it is only written when it
			// differs from the fetched one.
			if (transform.renderer.material != scriptMainGameLogic.getMaterial("WATERCANNON"))
			{
				transform.renderer.material = scriptMainGameLogic.getMaterial("WATERCANNON");
			}
		}
		else if (transform.renderer.material != scriptMainGameLogic.getMaterial("CANNON"))
		{
			transform.renderer.material = scriptMainGameLogic.getMaterial("CANNON");
		}
	}

	public virtual void Main()
	{
	}
}
