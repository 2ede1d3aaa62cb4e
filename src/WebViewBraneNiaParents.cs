/*
 * A serializable behaviour that only holds two public flags, showing and endIntro.
 */
using UnityEngine;

[System.Serializable]
public class WebViewBraneNiaParents : MonoBehaviour {

	public bool showing;
	public bool endIntro;
}
