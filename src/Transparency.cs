using UnityEngine;

[System.Serializable]
public class Transparency : MonoBehaviour {
	
	public GameObject	go;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha is forced to zero every frame, so setting it elsewhere has no lasting effect.
		Color color = go.renderer.material.color;
		color.a = 0;
		go.renderer.material.color = color;
	}
}
