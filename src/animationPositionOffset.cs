using UnityEngine;

[System.Serializable]
public class animationPositionOffset : MonoBehaviour {
	
	private Vector3	initialPosition;
	private Vector3	playingPosition;
	
	void Start () {
		initialPosition				=	this.transform.parent.position;	//Obtengo la posicion incial
		// Play and Stop run in the same frame, so the parent position read after Play is whatever
		// it is at that point.
		this.GetComponent<Animation>().Play();				//ejecuto la animacion para poder obtener la posicion final del objeto
		playingPosition				=	this.transform.parent.position;	//Obtengo la posicion final
		this.GetComponent<Animation>().Stop();			//para la animacion
	}
	
	void LateUpdate () {
		// While the animation plays, the parent is set to the start position minus the sampled
		// one, overriding its own placement.
		if (this.GetComponent<Animation>().isPlaying)this.transform.parent.position = initialPosition - playingPosition;
	}
}
