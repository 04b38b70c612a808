/*
 * Draws a red sphere of radius 1 at this object's position in the editor Scene view.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
      
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 1);
    }
}
