/*
 * Cycles a green highlight across child arrows tagged "arrow_muelle_3", "arrow_muelle_2" and
 * "arrow_muelle_1", in that order. Every 30 frames, Update paints the next arrow green and every
 * other "arrow_muelle_" child red.
 */
using UnityEngine;
[System.Serializable]
public class ArrowsSequence : MonoBehaviour
{
	private int i;
	private int arrow_i = 3;
	private GameObject arrow_green;
	public Material materialRed;
	public Material materialGreen;
	public virtual void setMaterialArrow (string tag)
	{
		Transform[] children = GetComponentsInChildren<Transform> ();
		for (var i = 0; i < children.Length; i++) {
			if (children[i].tag == tag) {
				children [i].renderer.material = materialGreen;
			} else if (children[i].tag.IndexOf ("arrow_muelle_") > -1) {
				children [i].renderer.material = materialRed;
			}
		}
	}
	
	
	
	public virtual void Start ()
	{
	}
	
	
	public virtual void Update ()
	{
		
		// The counter starts at 0, so the first frame highlights arrow 3. After arrow 1, both the
		// counter and the index reset and the cycle repeats.
		if (i % 30 == 0) {
			setMaterialArrow ("arrow_muelle_" + arrow_i);
			arrow_i--;
			if (arrow_i == 0) {
				i = 0;
				arrow_i = 3;
			}
		}
		
		i++;
	}

    public virtual void Main()
    {
    }
}
