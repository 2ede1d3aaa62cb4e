/*
 * Placeholder component: its Start, Update and Main methods are all empty.
 */
using UnityEngine;

[System.Serializable]
public class CameraPlantsScriptIceland : MonoBehaviour {
	
	public CameraPlantsScriptIceland ()
	{
	}

	public virtual void  Start (){}

	public virtual void  Update (){}

	public virtual void  Main (){}
}
