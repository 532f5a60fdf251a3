/*
 * Moves the player between lanes by swipe. A release to the right or left of the press point
 * shifts the target among the move points, and each frame the player slides toward that point's x
 * at 1.4 times moveSpeed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class movePlayer : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public Transform Player;

    [SerializeField]
    public float moveSpeed;

    public Transform[] movePoints;

    private int pointNum;

    private Vector2 pressPos, releasePos;

    // Use this for initialization
    void Start ()
    {
        // Starts at the middle point; the clamps keep pointNum in 0 to 2, so movePoints needs
        // three entries.
        pointNum = 1;
    }
	
	void Update ()
    {
        Player.position = Vector2.MoveTowards(Player.position, new Vector2(movePoints[pointNum].position.x, Player.position.y), moveSpeed * Time.deltaTime * 1.4f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPos = Camera.main.ScreenToWorldPoint(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        releasePos = Camera.main.ScreenToWorldPoint(eventData.position);
        // A release at the same x as the press leaves the lane unchanged.
        if(releasePos.x > pressPos.x)
        {
            pointNum = Mathf.Clamp(pointNum + 1, 0, 2);
        }
        else if(releasePos.x < pressPos.x)
        {
            pointNum = Mathf.Clamp(pointNum - 1, 0, 2);
        }
    }
}
