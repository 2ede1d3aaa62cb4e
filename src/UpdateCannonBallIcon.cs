/*
 * Each frame sets this icon's texture to match the cannon. While MainGameLogic's fire flag is set
 * it shows the water icon; with no ammo it shows the empty icon; otherwise it shows a numbered
 * ball icon taken from the loaded cannonball's texture name.
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateCannonBallIcon : MonoBehaviour
{
	private GameObject captainBoat;

	private CannonScript scriptCannonScript;

	private MainGameLogic scriptMainGameLogic;

	private Texture2D texture;

	private string[] textNameArr;

	private string textName;

	private string ball_num;

	public Texture2D waterIconTexture;

	public Texture2D emptyIconTexture;

	public virtual void Start()
	{
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		scriptCannonScript = (CannonScript)captainBoat.GetComponent("CannonScript");
		scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
	}

	public virtual void Update()
	{
		if (MainGameLogic.thereIsFire)
		{
			if (transform.renderer.material.mainTexture != waterIconTexture)
			{
				transform.renderer.material.mainTexture = waterIconTexture;
			}
			return;
		}
		// Both ammo states need Start to have found CannonScript on the object tagged CaptainBoat.
		if (scriptCannonScript.hasAmmo())
		{
			if (CannonScript.cannonBall != null)
			{
				texture = (Texture2D)CannonScript.cannonBall.renderer.material.mainTexture;
				textName = texture.name;
				// ball_num is the second underscore-separated field of the loaded ball's texture
				// name, so that name needs at least one underscore.
				textNameArr = textName.Split('_');
				ball_num = textNameArr[1];
				texture = (Texture2D)renderer.material.mainTexture;
				if (texture != null)
				{
					textName = texture.name;
					textNameArr = textName.Split('_');
					// The icon is reloaded from
					// cannon_munitions/balls_interface/icon_cannon_ball_<ball_num> when its own
					// name has fewer than three fields or its third field differs from ball_num.
					if (textNameArr.Length < 3 || textNameArr[2] != ball_num)
					{
						Texture2D texture2D = Resources.Load("cannon_munitions/balls_interface/icon_cannon_ball_" + ball_num, typeof(Texture2D)) as Texture2D;
						transform.renderer.material.mainTexture = texture2D;
					}
				}
			}
		}
		else
		{
			// Without ammo, the empty icon is assigned every frame with no comparison.
			transform.renderer.material.mainTexture = emptyIconTexture;
		}
	}

	public virtual void Main()
	{
	}
}
