/*
 * Each frame casts a ray from the target along world -Z. If the first hit is an object named
 * "Plane", the arrow moves to the hit point.
 */
using UnityEngine;
[System.Serializable]
public class pointToMap : MonoBehaviour
{
	public Transform target;
	public Transform arrow;
	public Vector2 screenPos;
	public virtual void Update ()
	{
		RaycastHit hitInfo;
		hitInfo = new RaycastHit ();
		if (Physics.Raycast (target.position, Vector3.back, out hitInfo, 10000000)) {
			if (hitInfo.transform.name == "Plane") {
				arrow.position = hitInfo.point;
			}
			
			
		}
	}
	
	
	public virtual void OnGUI ()
	{
	}

    public virtual void Main()
    {
    }
}
