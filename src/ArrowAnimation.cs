/*
 * Pulses the object's X scale back and forth: it grows at 2 units per second until it reaches 2.5,
 * then shrinks at the same rate down to 1.5, and flips direction each time.
 */
using UnityEngine;
[System.Serializable]
public class ArrowAnimation : MonoBehaviour
{
	private bool growing;
	public virtual void Start ()
	{
		growing = true;
	}
	
	
	public virtual void Update ()
	{
		if (growing) {
			if (transform.localScale.x < 2.5f) {
				Vector3 scale = transform.localScale;
				scale.x += 2 * Time.deltaTime;
				transform.localScale = scale;
			} else {
				growing = false;
			}
		} else {
			if (transform.localScale.x > 1.5f) {
				Vector3 scale = transform.localScale;
				scale.x -= 2 * Time.deltaTime;
				transform.localScale = scale;
			} else {
				growing = true;
			}
		}
	}

    public virtual void Main()
    {
    }
}
