/*
 * A MonoBehaviour with only an empty constructor and an empty Main.
 */
using System;
using UnityEngine;

[Serializable]
public class dragCloche : MonoBehaviour
{
	public dragCloche()
	{
	}

	public virtual void Main()
	{
	}
}
