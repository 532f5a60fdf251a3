/*
 * Moves the player sideways by drag deltas while playTap.canPlay is true. Screen pixels are scaled
 * to world units based on the screen size, and the target is wrapped to the opposite side once the
 * player passes ±6.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMove : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public Transform Player;

    [SerializeField]
    public float moveSpeed;

    private Vector2 touchPos;

    [SerializeField]
    public float sensevity;

    // Use this for initialization
    void Start ()
    {
        // Works out to 12 / Screen.width: 0.009375 × 1280 / height × height / width. With the
        // extra 1.1, a full-width drag moves about 13.2 units at any resolution.
        float height = Screen.height / 1280f;
        float xSense = 0.009375f / height;
        float hw = (float)Screen.height / Screen.width;
        sensevity = xSense * hw;
    }
	
	void Update ()
    {
        if (Player.position.x < -6)
        {
            touchPos = new Vector2(6, Player.position.y);
        }
        if (Player.position.x > 6)
        {
            touchPos = new Vector2(-6, Player.position.y);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);        
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (playTap.canPlay == true)
        {
            touchPos += eventData.delta * sensevity * 1.1f;
            // The y value is pinned to the current position, so only horizontal drag has any
            // effect.
            touchPos.y = Player.position.y;
            Player.position = new Vector2(Mathf.Clamp(touchPos.x, -6.1f, 6.1f), touchPos.y);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
