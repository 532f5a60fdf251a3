/*
 * Drops its object as a trigger with a polygon collider and destroys it below y -12.
 */
using UnityEngine;

public class objFallDown : MonoBehaviour
{
    public float fallSpeed;
    public bool onPaz;

    void Start ()
    {
        fallSpeed = -5;
        gameObject.AddComponent<PolygonCollider2D>();
        GetComponent<PolygonCollider2D>().isTrigger = true;
    }
	
	void Update ()
    {
        // Vector3.down times -5 points up, so subtracting it moves the object down 5 units per
        // second.
        transform.position -= Vector3.down * fallSpeed * Time.deltaTime;
        if(transform.position.y <= -12)
        {
            Destroy(gameObject);
        }
    }
}
