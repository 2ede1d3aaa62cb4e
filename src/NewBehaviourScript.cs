/*
 * Component whose Start and Update methods are empty, so it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}
}
