/*
 * Sets its mesh renderer's sorting order to 11 so it draws above lower orders.
 */
using UnityEngine;

public class winTextLayer : MonoBehaviour
{
    void Start()
    {
        GetComponent<MeshRenderer>().sortingOrder = 11;
    }
}
