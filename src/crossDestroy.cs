/*
 * Removes its object destroyTime seconds after start, multiplied by the current time scale.
 */
using UnityEngine;

public class crossDestroy : MonoBehaviour
{
    [SerializeField]
    public int destroyTime;

	void Start ()
    {
        Destroy(gameObject, destroyTime * Time.timeScale);
	}
}
