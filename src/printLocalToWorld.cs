/*
 * Declares a component whose only method, Main, is empty.
 */
using UnityEngine;
[System.Serializable]
public class printLocalToWorld : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
