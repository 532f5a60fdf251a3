using UnityEngine;

/// <summary>
/// On every food prefab. size is the piece's half-height. Once caught, the piece moves to pos,
/// where Player stacks it, and then rides on the pad.
/// </summary>
public class foodSize : MonoBehaviour
{
    public Vector2 pos;
    public float size;
    public bool onPaz;
    public bool moveTowards;

    void Update()
    {
        if (moveTowards)
        {
            Vector2 next = Vector2.MoveTowards(transform.position, pos, 20f * Time.deltaTime);
            transform.position = next;
            if (next.x == pos.x && next.y == pos.y)
            {
                moveTowards = false;
            }
        }
    }
}
