/*
 * A serializable behaviour whose only state is a public showing flag.
 */
using UnityEngine;

[System.Serializable]
public class WebViewBraneNiaFullPage : MonoBehaviour {

	public bool showing;
}
