/*
 * A serializable behaviour that declares no fields or methods of its own.
 */
using UnityEngine;

[System.Serializable]
public class WebViewBraneNia : MonoBehaviour {
}
