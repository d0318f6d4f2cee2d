using UnityEngine;

/// <summary>
/// Animation-event receivers; the int argument is accepted but not used.
/// </summary>
public class TransAnimSound : MonoBehaviour {
	
	public AudioSource dolphinSound;
	public AudioSource dolphinClapping;
	public AudioSource dolphinClapping2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DolphinClapping(int value)
	{
		dolphinClapping.Play();
		
	}
	
	public void DolphinSound(int value)
	{
		dolphinSound.Play();
	}
	
	public void DolphinClapping2(int value)
	{
		dolphinClapping2.Play();
	}
}
