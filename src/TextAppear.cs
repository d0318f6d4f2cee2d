/*
 * Slides the object along local x with iTween when enabled, with two moves chained by oncomplete,
 * and tells target to StartTheGame once local x passes 3.22; disabling the object resets it.
 */
using UnityEngine;
public class TextAppear : MonoBehaviour
{
	public float xPosition;
	public float xPosition2;
	public float speed;
	public float scalingFac;
	public GameObject target;
	public bool run = true;
	
	void Update(){
		if(run){
			// Clearing run means the message goes out once per enable.
			if(gameObject.transform.localPosition.x > 3.22f){
			run = false;
			target.SendMessage("StartTheGame");	
			}
		}
		
	}
	
	void OnEnable()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",xPosition,"islocal",true,"speed",speed,"oncomplete","Stay2"));
		run = true;
	}
	
	void OnDisable()
	{
		if(gameObject.GetComponent<iTween>() != null){
			Destroy(gameObject.GetComponent<iTween>());
		}
		// Returns x to its start so the next enable replays the slide.
		gameObject.transform.localPosition = new Vector3(-3.73f,0,transform.localPosition.z);
	}
	
	void Stay(){
		speed = 0.6f;
		Invoke("Stay2",0.3f);
		Debug.Log("i am in stay ");
	}
	void Stay2(){
		speed = 0.6f;
		Debug.Log("i am in stay2 ");
		iTween.MoveTo(gameObject,iTween.Hash("x",xPosition2,"islocal",true,"speed",speed));
	}
}
