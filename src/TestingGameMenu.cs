using UnityEngine;

public class TestingGameMenu : MonoBehaviour {
	
	public GameObject game;
	public GameObject button;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Swaps the game object for the button; restart reverses it.
	/// </summary>
	void GameFinished()
	{
		button.SetActive(true);
		game.SetActive(false);
	}
	
	void restart ()
	{
		button.SetActive(false);
		game.SetActive(true);
	}
}
