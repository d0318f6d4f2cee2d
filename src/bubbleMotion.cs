/*
 * Moves a bubble in two phases. On enable it picks a random y in -0.8..0.8 and heads for (x, y)
 * until its local x drops to 0.51. It then enables SineMovement on the child "bubble", heads for
 * (-2, y), and destroys itself once past -1.9.
 */
using UnityEngine;

public class bubbleMotion : MonoBehaviour {

	public float y;

	public float x;

	public Vector3 target;
	
	public Vector3 target2;
	
	public float speed;
	
	public bool first;
	
	public bool second;
	
	
	void OnEnable()
	{
		y = Random.Range(-0.8f, 0.8f);
		target = new Vector3 (x, y, 0);
	
		target2 = new Vector3(-2,y,0);
		
		first = true;
		
		second = false;
	}
	
	
	void Update () 
	{
		if(first)
		{
			if(transform.localPosition.x> 0.51f)
			{
			
			transform.localPosition = Vector3.MoveTowards(transform.localPosition,target,speed * Time.deltaTime);
			}
			else
			{
				first = false;
				second = true;
				transform.FindChild("bubble").GetComponent<SineMovement>().enabled = true;
			}
		}
		
		
		if(second)
		{
			if(transform.localPosition.x > -1.9f)
			{
				transform.localPosition = Vector3.MoveTowards(transform.localPosition,target2,speed *Time.deltaTime);
			}
			if(transform.localPosition.x < -1.9f)
			{
				Destroy(gameObject);
			}
		}
		
		
		
	}
}
