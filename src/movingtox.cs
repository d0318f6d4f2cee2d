/*
 * Moves the object each frame toward targetPos in local space at speed units per second. Once
 * local x drops below -1.7, it jumps back to local (1.4, 0, 0).
 */
using UnityEngine;

public class movingtox : MonoBehaviour {

    public Vector3 targetPos;
    public float speed;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        float step = speed * Time.deltaTime;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, step);
        if (transform.localPosition.x < -1.7f)
        {
            transform.localPosition = new Vector3(1.4f, 0.0f, 0.0f);
        }
	}
}
