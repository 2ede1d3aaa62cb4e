/*
 * On Start, collects every active GameObject that shares this object's layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisableColliders : MonoBehaviour {
 
	GameObject[] objects;

	// Use this for initialization
	public void Start () {
		
		objects = FindGameObjectsWithLayer(gameObject.layer);		
		
	}
	
	// Update is called once per frame
	public void Update () {

	}
	
	/// <summary>
	/// Scans all active GameObjects and keeps those on the given layer; returns null rather than an
	/// empty array when none match.
	/// </summary>
	public GameObject[] FindGameObjectsWithLayer(int layer)
	 {
     GameObject[] goArray = (GameObject[])FindObjectsOfType(typeof(GameObject));
     List<GameObject> goList = new System.Collections.Generic.List<GameObject>();
     for (var i = 0; i < goArray.Length; i++) 
     {
         if (goArray[i].layer == layer)
         {
             goList.Add(goArray[i]);
         }
     }
     if (goList.Count == 0) 
     {
         return null;
     }
     return goList.ToArray();
 }
}
