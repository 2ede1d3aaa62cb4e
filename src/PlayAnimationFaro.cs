/*
 * Plays the "Take 001" clip once when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class PlayAnimationFaro : MonoBehaviour {

	public virtual void Start () {
		animation.Play("Take 001");
	}
	
	public virtual void Update () {
		
	}
}
