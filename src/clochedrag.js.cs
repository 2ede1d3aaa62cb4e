/*
 * A MonoBehaviour whose Start, Update and Main hooks are all empty.
 */
using System;
using UnityEngine;

[Serializable]
public class clocheDrag : MonoBehaviour
{
	public clocheDrag()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
