using UnityEngine;

/// <summary>
/// Tap target on a balloon: a tap sends this object to target's gameObjectTouch.
/// </summary>
public class tapObject : MonoBehaviour
{
	public GameObject target;
	
	void OnMouseDown()
	{
		target.SendMessage("gameObjectTouch", gameObject);
	}
}
