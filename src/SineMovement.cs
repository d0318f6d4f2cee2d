/*
 * Bobs the object on local y as amplitudeY·sin(omegaY·elapsed time), with x and z held at zero.
 */
using UnityEngine;

public class SineMovement : MonoBehaviour {

	public float index;
	public float amplitudeY = 5f;
	public float omegaY = 4f;


	void Update(){
		index += Time.deltaTime;
		var y = amplitudeY * Mathf.Sin(omegaY*index);
		transform.localPosition = new Vector3(0,y,0);
	}
}
