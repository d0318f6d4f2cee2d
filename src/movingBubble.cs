/*
 * Bobs the object up and down on a sine wave around local y 0, keeping its x and z.
 */
using UnityEngine;

public class movingBubble : MonoBehaviour {
	
	public float bobSpeed = 1.0f;
	public float bobHeight = 0.5f;
	
	void Update () {
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Sin(Time.time * bobSpeed) * bobHeight, transform.localPosition.z);
	}
    void Start()
    {
}
}
