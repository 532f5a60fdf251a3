using UnityEngine;

/// <summary>
/// On every food prefab. size is the piece's half-height. Once caught, the piece moves to pos,
/// where Player stacks it, and then rides on the pad. Its x follows the pad, so a pad moved
/// during the move still gets the piece at its centre.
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
            Vector2 target = new Vector2(transform.parent.position.x, pos.y);
            Vector2 next = Vector2.MoveTowards(transform.position, target, 20f * Time.deltaTime);
            transform.position = next;
            if (next.x == target.x && next.y == target.y)
            {
                moveTowards = false;
            }
        }
    }
}
