/*
 * Sets a fixed rotation of -135 degrees about z once at start.
 */
using UnityEngine;

public class rocketRotate : MonoBehaviour
{
    void Start()
    {
        transform.rotation = Quaternion.Euler(0, 0, -135);
    }
}
