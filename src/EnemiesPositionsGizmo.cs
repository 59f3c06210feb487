/*
 * Draws a small yellow sphere at this object's position in the editor scene view.
 */
using UnityEngine;

public class EnemiesPositionsGizmo : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 0.1F);
    }
}
