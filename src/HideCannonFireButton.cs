/*
 * Each frame, compares the static MainGameLogic.thereIsFire flag with this object's active state.
 * It switches the object off when fire is set, or on when the flag is cleared.
 */
using System;
using UnityEngine;
[Serializable]
public class HideCannonFireButton : MonoBehaviour
{
	private MainGameLogic scriptMainGameLogic;
	public HideCannonFireButton()
	{
	}
	public virtual void Start()
	{
		this.scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
	}
	public virtual void Update()
	{
		if (this.gameObject.active)
		{
			if (MainGameLogic.thereIsFire)
			{
				this.gameObject.SetActive(false);
			}
		}
		else if (!MainGameLogic.thereIsFire)
		{
			this.gameObject.SetActive(true);
		}
	}
	public virtual void Main()
	{
	}
}
