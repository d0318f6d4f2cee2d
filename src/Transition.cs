using UnityEngine;

/// <summary>
/// Slides the transition in, closes the current game, shows the dolphin, then slides out and starts
/// the next game.
/// </summary>
public class Transition : MonoBehaviour {
	
	public Vector3 forward;
	public float speed;
	public float timeInterval;
	bool run;
	bool second;
	public float x;
	public GameObject dolphin;
	public AnimationClip animClip;
	

	/// <summary>
	/// Resets to the inbound phase each time it is enabled; inbound stops once x drops below -0.21.
	/// </summary>
	void OnEnable()
	{
		dolphin.SetActive(false);
		forward = new Vector3(-0.24f,0f, - 3f);
		run = true;
		second = false;
		x = -0.21f;
		
		
	}
	
	/// <summary>
	/// Cancels a pending DolphinAnimation or GoingBack so a disabled transition cannot start a game
	/// later, and parks it off to the right at x 4.
	/// </summary>
	void OnDisable()
	{
		
		run = false;
		second = false;
		CancelInvoke("DolphinAnimation");
		CancelInvoke("GoingBack");
		transform.position = new Vector3( 4f,0f,-3);
	}
	// Update is called once per frame
	void Update () 
	{
		if(run)
		{
			
			// MoveTowards reads localPosition but writes world position, which matches only while
			// the parent sits at the origin.
			transform.position = Vector3.MoveTowards(transform.localPosition,forward, speed* Time.deltaTime);
			if(transform.position.x < x)
			{
				run = false;
				controller.s_instance.Close();
				Invoke("DolphinAnimation",0.2f);
			}
		}
		
		
		if(second)
		{
			transform.position = Vector3.MoveTowards(transform.localPosition,forward, speed* Time.deltaTime);
			if(transform.position.x > x)
			{
				second = false;
				gameObject.SetActive(false);
			}
		}
		
		
	}
	
	void DolphinAnimation()
	{
		dolphin.SetActive(true);
		Invoke("GoingBack",3.5f);
	}
	
	/// <summary>
	/// Switches to the outbound phase: target x 4.5, finishing past 4.1, then the object disables
	/// itself.
	/// </summary>
	void GoingBack()
	{
		dolphin.SetActive(false);
		forward = new Vector3(4.5f, 0f, 0f);
		x = 4.1f;
		second = true;
		controller.s_instance.startGame();
		
	}
}
