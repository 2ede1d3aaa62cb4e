/*
 * Grows an object from zero scale, adding 0.2 per second on every axis while the x scale is below
 * 1.5. That takes about 7.5 seconds, and the last frame can overshoot slightly.
 */
using UnityEngine;

[System.Serializable]
public class PlantPrefabGrower : MonoBehaviour {

	public virtual void Start () {
		transform.localScale = new Vector3(0, 0, 0);
	}
	
	public virtual void Update () {
		if(transform.localScale.x < 1.5f) {
			var tmp1 = transform.localScale.x + 0.2f * Time.deltaTime;
			Vector3 tmp = transform.localScale;
			tmp.x = tmp1;
			transform.localScale = tmp;
			
			var tmp2 = transform.localScale.y + 0.2f * Time.deltaTime;
			tmp = transform.localScale;
			tmp.y = tmp2;
			transform.localScale = tmp;
			
			var tmp3 = transform.localScale.z + 0.2f * Time.deltaTime;
			tmp = transform.localScale;
			tmp.z = tmp3;
			transform.localScale = tmp;
		}
	}
}
