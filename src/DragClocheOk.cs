/*
 * Lets the mouse drag whatever this camera's ray hits, moving it only vertically.
 */
using UnityEngine;

public class DragClocheOk  : MonoBehaviour {
     private Transform object2;
     private Vector3  offSet;
 
     public void Update()
     {
         Ray ray = camera.ScreenPointToRay(Input.mousePosition);
 
         if(Input.GetMouseButton(0))
         {
             if( !object2 )
             {
                 RaycastHit hit;
                 if( Physics.Raycast(ray, out hit, Mathf.Infinity) )
                 {
                     object2 = hit.transform;
                     // The offset keeps the object from snapping to the ray origin's height; x and
                     // z stay fixed while the button is held.
                     offSet = object2.position - ray.origin;
                 }
             }
         }
         else // mouse not pressed.
         {
             object2 = null;
         }
 
         if(object2)
         {
             object2.position = new Vector3(object2.position.x, ray.origin.y + offSet.y, object2.position.z);
         }
     }
}
