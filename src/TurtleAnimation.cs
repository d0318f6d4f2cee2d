using UnityEngine;

/// <summary>
/// Swims the turtle to turtlePos (local) at speed units a second, then it stays there.
/// </summary>
public class TurtleAnimation : MonoBehaviour
{
	public Vector3 turtlePos;
	public float speed;
	
	void Update()
	{
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, turtlePos, speed * Time.deltaTime);
	}
}
