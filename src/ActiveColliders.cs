/*
 * Empty component: its constructor and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class ActiveColliders : MonoBehaviour {
	
	public ActiveColliders ()
	{
	}

	public virtual void  Main (){}
}
