/*
 * Component with no behaviour; all its methods are empty.
 */
using System;
using UnityEngine;
[Serializable]
public class GoogleSteeringWheel : MonoBehaviour
{
	public GoogleSteeringWheel()
	{
	}
	public virtual void Main()
	{
	}
}
