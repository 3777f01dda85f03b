/*
 * Rotates the object one degree about its Y axis, in the negative direction, on each physics step.
 */
using UnityEngine;

public class rotation : MonoBehaviour
{
    void Start()
    {
    }
    void FixedUpdate()
    {
        transform.Rotate(0, -1, 0);
    }
}
