/*
 * On start, immediately loads the scene at build index 1.
 */
using System;
using UnityEngine;
[Serializable]
public class LoadGame : MonoBehaviour
{
	public LoadGame()
	{
	}
	public virtual void Start()
	{
		Application.LoadLevel(1);
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
