/*
 * On start, loads a random texture numbered 0 to 21 from Resources and assigns it to this object's
 * material.
 */
using System;
using UnityEngine;
[Serializable]
public class GruaCaribeRandomTextBag : MonoBehaviour
{
	public GruaCaribeRandomTextBag()
	{
	}
	public virtual void Start()
	{
		Texture2D texture2D = Resources.Load("cannon_munitions/bag_balls/Bag_ball_" + UnityEngine.Random.Range(0, 22), typeof(Texture2D)) as Texture2D;
		this.transform.renderer.material.mainTexture = texture2D;
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
