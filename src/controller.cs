/*
 * Drives the game flow as a singleton. Awake sets up purchase flags in PlayerPrefs and picks the
 * first game through selectTheGame, and startGameButtonPressed lets play begin only when
 * purchased, on first run, or for forMobileOperator. A right answer goes runAnimation, then
 * animationStop, GameEndcondion and GameEnd. GameEnd either shows trans or calls CloseIt, and both
 * routes hide game[gameId] and call selectTheGame for the next one. selectTheGame walks through
 * numbered blocks taken from the shuffled list num, using per-block counters and block arrays that
 * it rotates after each round.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
public class controller : MonoBehaviour 
{
	public Sprite[] indianNumbers;
	public Sprite[] englishNumbers;
	public Sprite[] Fishes;
	public Sprite[] bGround;
	public SpriteRenderer bRenderer;
	
	public GameObject[] game;
	
	public AnimationClip[] aniClips;
	
	public int gameId = -1;
	public int previousGameId = -1;
	
	public GameObject button;
	public GameObject textwrite;
	public GameObject character;
	public GameObject characterNoor;
	
	public GameObject textToDisplay;
	
	public GameObject bg;
	
	public string MsgToPrint;
	public static controller s_instance;
	
	public int anim;
	Animator animator;
	Animator animatorNoor;
	
	public GameObject backgroundSound;
	
	public AudioClip gameSound;
	public AudioClip gameSound1;
	
	
	
	public ParticleSystem bubblePop;
	
	public ParticleSystem finishBlast;
	
	public string sortLayerName;
	
	
	public GameObject mainMenu;
	
	public AudioClip[] clipArray;
	
	public GameObject homeButton;
	
	public GameObject trans;
	
	
	public GameObject board;
	
	public GameObject mermaid;
	
	public enum animationToRun
		{
			faris_idle,
			faris_right,
			faris_wrong,
			faris_walk,
			faris_talk,
			noor_idle,
			noor_right,
			noor_wrong
		}

	public GameObject tutorial;
	
	public GameObject tutorialButton;
	
	/// <summary>
	/// Queue of blocks still to play in this round; selectTheGame pops its front when a block ends.
	/// </summary>
	public List<int> num = new List<int>();
	
	public int block1Counter;
	public int block3Counter;
	public int block5Counter;
	
	public int[] block1Array;
	public int[] block3Array;
	public int[] block5Array;
	
	public int noOfGames;
	
	
	public int lastBlock;
	
	bool hideMarmid;
	bool hideBoard;
	
	public AudioClip applauseSound;
	
	public bool RewardMapFinished;
	
	public bool runtrans;
	
	public bool forMobileOperator;
	
	void Awake()
	{
		
		Debug.Log ("*********************Awake*************************");
		RewardMapFinished = false;
		// Same keep-first singleton pattern as SoundManager.
		if (s_instance != null) 
		{
			Destroy (gameObject);
		} else
		{
			s_instance = this;
			DontDestroyOnLoad (gameObject);
		}
		
		animator = character.GetComponent<Animator>();
		animatorNoor = characterNoor.GetComponent<Animator>();
		gameId = -1;
		finishBlast.GetComponent<Renderer>().sortingLayerName = sortLayerName;
		tutorial.SetActive(false);
		
		
		num = MathX.GenrateTheRandomList(1,5,5);
		
		block5Counter = block3Counter = block1Counter =  0;
		
		// Block 1 is played first (lastBlock = 1), so it is taken out of the queue. This relies on
		// the list containing 1; otherwise IndexOf returns -1 and RemoveAt throws.
		num.RemoveAt(num.IndexOf(1));
		
		lastBlock = 1;
		
		noOfGames = 0;
		
		// Raises noOfGames to 1 and picks the first game of block 1.
		selectTheGame();
		
 		PlayerPrefs.SetInt("InMainMenue",1);
		
	
		
		//if purchase == 0 or purchase == null and run first time
		//if purchase == 1 only run the games
		
		
		
		
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(publicKey);
		
		// On first launch the game is marked unpurchased and runFirstTime is set to 1, which lets
		// startGameButtonPressed skip the purchase alert.
		if(!PlayerPrefs.HasKey("Purchase"))
		{
			Debug.Log ("yes");
			PlayerPrefs.SetInt("Purchase",0);
			
			PlayerPrefs.SetInt("runFirstTime",1);
			PlayerPrefs.SetInt("tracingNum",1);
		}else if(PlayerPrefs.GetInt("Purchase") == 0)
		{
			Debug.Log (" else part in awake ");
		}
		
		
		
		int Purchase = PlayerPrefs.GetInt("Purchase");
		
		Debug.Log (Purchase.ToString());
		
		
		
		
		
	}
	
	public void ResetGameData()
	{
		PlayerPrefs.DeleteAll();
	}
	
	
	// Use this for initialization
	void Start () 
	{	
		
		
		
		
		FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
		
		
		
		character.SetActive(false);
		characterNoor.SetActive(false);
		
		// Every game starts hidden; startGame activates only game[gameId].
		for (int i = 0;i <game.Length; i++)
		{
			game[i].SetActive(false);
		}
		
		textwrite.SetActive(false);
		textToDisplay.SetActive(false);
		
		mainMenu.SetActive(true);
		
		homeButton.SetActive(false);
		
		hideMarmid = false;
		hideBoard = false;
	}
	
	/// <summary>
	/// Draws until the id differs from previousGameId. The int overload of Random.Range excludes
	/// its max, so it yields 0..game.Length-2.
	/// </summary>
	void GetGameId()
	{
		while(true)
		{
			gameId = Random.Range(0,game.Length -1);
			if(gameId != previousGameId)
			{
				previousGameId = gameId;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void startGameButtonPressed()
	{
		Debug.Log (" play button pressed " );

		if ( PlayerPrefs.GetInt("Purchase") == 1 || PlayerPrefs.GetInt("runFirstTime") == 1 || forMobileOperator)
		{
			mainMenu.SetActive(false);
			tutorialButton.SetActive(false);
			// Switches background music to gameSound, looping at 0.4 volume; HomeButtonPressed
			// switches back to gameSound1 without resetting the volume.
			backgroundSound.GetComponent<AudioSource>().clip = gameSound;
			backgroundSound.GetComponent<AudioSource>().loop = true;
			backgroundSound.GetComponent<AudioSource>().volume = 0.4f;
			backgroundSound.GetComponent<AudioSource>().Play();
			homeButton.SetActive(true);
			startGame();
		}
		else 
		{
			PlayerPrefs.SetInt("InMainMenue",1);
			// Otherwise the menu stays up and a Yes/No purchase alert is shown.
			EtceteraAndroid.showAlert("Try the Full Game?", "To continue playing purchase the full version for $0.99.","Yes", "No");                                                                                                                                                  
		}
	
	}
	
	//START GAME
	public void startGame()
	{
		bg.SetActive(true);
		character.SetActive(true);
		textwrite.SetActive(false);
		textToDisplay.SetActive(false);
		
		HideHomeButton(false);
		
		// Sets up the chosen game before showing it. gameId 0 gets game1.gameID 1 and gameId 1
		// gets 0; gameIds 3 and 4 get Game3 with isAddion true or false and show the board. Those
		// objects must carry these components.
		if(gameId == 0)
		{
			game[gameId].GetComponent<game1>().gameID = 1;
		}else if(gameId == 1 || gameId == 0)	
		{
			game[gameId].GetComponent<game1>().gameID = 0;
		}else if(gameId == 3)
		{
			game[gameId].GetComponent<Game3>().isAddion = true;
			board.SetActive(true);
		}else if(gameId == 4)
		{
			game[gameId].GetComponent<Game3>().isAddion = false;
			board.SetActive(true);
		}
		
		if(gameId == 5)
		{
			board.SetActive(true);
		}
		
		
		if(gameId == 7)
		{
			mermaid.SetActive(true);
		}
		
		
		if(gameId == 9)
		{
			mermaid.SetActive(false);
		}
		
		
		// Activated last, after the flags and props above are set.
		game[gameId].SetActive(true);
	}
	
	
	
	void ExitGameYesButton()
	{
		Application.Quit();
	}
	
	public void GameEndcondion()
	{
		GetComponent<AudioSource>().Play();
		// Waits out applauseSound.length before GameEnd runs.
		Invoke("GameEnd",applauseSound.length);
	}
	
	public void GameEnd()
	{
		HideHomeButton(false);
		
		// hideBoard and hideMarmid are set by selectTheGame when it picks the last game of block 3
		// or 5. Because selectTheGame runs before that game plays, they describe the game now
		// ending.
		if(hideBoard)
		{
			board.SetActive(false);
			hideBoard = false;
		}
		
		if(hideMarmid)
		{
			mermaid.SetActive(false);
			hideMarmid = false;
		}
		
		// runtrans also refers to the game just finished: true when it closed a block or was the
		// reward. In that case the transition is shown instead of starting the next game at once.
		if(runtrans)
		{
			trans.SetActive(true);
		}
		else
		{
			CloseIt();
		}
	}

	/// <summary>
	/// Hides the current game and picks the next one without starting it; Transition.GoingBack
	/// calls startGame later.
	/// </summary>
	public void Close()
	{
		game[gameId].SetActive(false);
		selectTheGame();
	}
	
	
	public void CloseIt()
	{
		game[gameId].SetActive(false);
		selectTheGame();
		
		// Starts the game that selectTheGame just chose after half a second.
		Invoke("startGame",0.5f);
	}
	
	/// <summary>
	/// Sets an animator flag and schedules its reset after the length of an entry in clipArray,
	/// which needs at least three clips. noor_right with a nonzero opt schedules Continue, which
	/// resets the flag without ending the game. States with no case do nothing.
	/// </summary>
	public void runAnimation(animationToRun state,int opt = 0)
	{
		switch(state)
		{
			case animationToRun.faris_right:
				anim = 1;
				animator.SetInteger("farisR",1);
				Invoke("animationStop",clipArray[2].length);
				break;
			case animationToRun.faris_wrong:
				anim = 2;
				animator.SetInteger("farisWR",1);
				Invoke("animationStop",clipArray[0].length);
				SoundManager.m_instance.WrongAudioClip();
				break;
			case animationToRun.noor_right:
				anim = 3;
				animatorNoor.SetInteger("noorR",1);
				if(opt == 0)
				{
					Invoke("animationStop",clipArray[2].length);
				}
				else 
				{
					Invoke("Continue",clipArray[1].length);
				}
				break;
			case animationToRun.noor_wrong:
				anim = 4;
				animatorNoor.SetInteger("noorW",1);
					Invoke("animationStop",clipArray[0].length);
				SoundManager.m_instance.WrongAudioClip();
				break;
		}
	
	

	
	}
		
	
	public void animationStop()
	{
		// CancelInvoke with no arguments cancels every pending Invoke on this component, not just
		// this one.
		CancelInvoke();
		
		// Right answers (1 and 3) lead on to GameEndcondion; wrong answers (2 and 4) only reset
		// the animator flag.
		switch(anim)
		{
			case 1:
				animator.SetInteger("farisR",0);
				Invoke("GameEndcondion",0.5f);
				break;
			case 2:
				animator.SetInteger("farisWR",0);
				break;
			case 3:
				animatorNoor.SetInteger("noorR",0);
				Invoke("GameEndcondion",1f);
				break;
			case 4:
				animatorNoor.SetInteger("noorW",0);
				break;
			
			
		}
		
		
		
	}

	public void Continue()
	{
		switch(anim)
		{
			case 3:
				animatorNoor.SetInteger("noorR",0);
				break;
		}
	}
	
	
	public void EnableCharacter(string name)
	{
		
		
		
		if(name == "faris")
		{
			character.SetActive(true);
			characterNoor.SetActive(false);
		}
		else if(name == "noor")
		{
			character.SetActive(false);
			characterNoor.SetActive(true);
		}
		else
		{
			// Any other name, such as "non" from HomeButtonPressed, hides both characters.
			if(character != null)
			{
				character.SetActive(false);
			}
			if(characterNoor != null)
			{
				characterNoor.SetActive(false);
			}
		}
	
	}
	
	public void RunBubblePop(Vector3 position)
	{
		// Each pop is a fresh clone on sortLayerName, destroyed after 2 seconds.
		ParticleSystem child = Instantiate(bubblePop,position,Quaternion.identity) as ParticleSystem;
		child.GetComponent<Renderer>().sortingLayerName = sortLayerName;
		child.Play();
		DestroyObject(child.gameObject,2f);
	}
	
	
	public void HideHomeButton(bool value)
	{
		// With false, the button stops taking clicks and shows its "pressed" child; with true, it
		// is clickable and shows "unpressed".
		homeButton.GetComponent<BoxCollider>().enabled = value;
		homeButton.transform.FindChild("pressed").gameObject.SetActive(!value);
		homeButton.transform.FindChild("unpressed").gameObject.SetActive(value);
	}
	
	public void HomeButtonPressed ()
	{
		if(tutorial.activeSelf)
		{
			tutorial.SetActive(false);
		}
		
		mermaid.SetActive(false);
		board.SetActive(false);
		game[gameId].SetActive(false);
		
		
		EnableCharacter("non");
		
		mainMenu.SetActive(true);
		tutorialButton.SetActive(true);
		
		
		backgroundSound.GetComponent<AudioSource>().clip = gameSound1;
		backgroundSound.GetComponent<AudioSource>().loop = true;
		backgroundSound.GetComponent<AudioSource>().Play();
		
		homeButton.SetActive(false);
		
		// After the reward game (index 10), it is hidden and selectTheGame runs so the next play
		// moves past it.
		if(RewardMapFinished)
		{
			Debug.Log (" Reward map finish");
			game[10].SetActive(false);
			RewardMapFinished =  false;
			selectTheGame();
		}
		
		
	}
	
	//get indian number to write
	public Sprite GetIndianNumber(int num)
	{
		// num indexes the sprite array directly.
		return indianNumbers[num];
	}
	
	public Sprite GetEnglishNumber(int num)
	{
		return englishNumbers[num];
	}
	
	public void RunTutorial()
	{
		mainMenu.SetActive(false);
		tutorialButton.SetActive(false);
		backgroundSound.GetComponent<AudioSource>().clip = gameSound;
		backgroundSound.GetComponent<AudioSource>().loop = true;
		backgroundSound.GetComponent<AudioSource>().Play();
		tutorial.SetActive(true);
	}
	
	public void CloseTutorial()
	{
		tutorial.SetActive(false);
		startGameButtonPressed();
	}
	
	//start & reward games
	public void selectTheGame()
	{
		// noOfGames counts selections. With every block played once, blocks of 2, 1, 3, 1 and 3
		// games add up to 10, so the 11th selection is the reward game 10.
		noOfGames ++;
				
		if(noOfGames == 11)
		{
			gameId = 10;
			runtrans = true;
			return;
		}
		
		// The 12th selection reshuffles the blocks and restarts the count at 1. If the new first
		// block equals lastBlock, it is swapped with num[2], so for example [4,2,5,1,3] after
		// block 4 becomes [5,2,4,1,3]. This needs at least three entries.
		if(noOfGames == 12)
		{
			num.Clear();
			num = MathX.GenrateTheRandomList(1,5,5);
			
			int val1 = num[0];
			
			if(lastBlock == val1)
			{
				int temp = num[2];
				num[2] = num[0];
				num[0] = temp;
			}
			
			lastBlock = num[0];
			
			num.RemoveAt(0);
			noOfGames = 1;
		}
		
		
		switch(lastBlock)
		{
			
			case 1:
				
				// Block 1 plays block1Array[0] and then block1Array[1]; the second pick closes the
				// block and pops the next one from num.
				if(block1Counter < 1)
				{
				
					gameId = block1Array[block1Counter];
				
					block1Counter++;
					runtrans = false;
				}else 
				{
					gameId = block1Array[block1Counter];
					block1Counter = 0;
				
				
					if(num.Count > 0)
					{
						lastBlock = num[0];
						num.RemoveAt(0);
					}
				
					// Rotating makes the next round of this block open with a different game.
					ShiftTheArray(block1Array);
				
					runtrans = true;
				
				
				}
				break;
			
		
		case 2 :
			
				gameId =2;
				
				if(num.Count > 0)
					{
						lastBlock = num[0];
						num.RemoveAt(0);
					}
				
				
				runtrans = true;
			
				break;
			
			
		case 3: 
				
				if(block3Counter < 2)
				{
					
					gameId =block3Array[block3Counter];
					block3Counter++;
					runtrans = false;
				}else 
				{
					gameId = block3Array[block3Counter];
					block3Counter = 0;
				
					if(num.Count > 0)
					{
						lastBlock = num[0];
						num.RemoveAt(0);
					}
				
					ShiftTheArray(block3Array);
					runtrans = true;
				
				
					// Set when the block's last game is picked, so GameEnd hides the board after
					// that game.
					hideBoard = true;
				
				}
				break;
			
		
		case 4:
			
				
				gameId = 6;
				
				if(num.Count > 0)
					{
						lastBlock = num[0];
						num.RemoveAt(0);
					}
				
				runtrans = true;
				break;
		
		case 5:
				
				if(block5Counter <2)
				{
					
					gameId =block5Array[block5Counter];
					block5Counter++;
					runtrans = false;
				}else 
				{
					gameId =block5Array[block5Counter];
					block5Counter = 0;
				
					if(num.Count > 0)
					{
						lastBlock = num[0];
						num.RemoveAt(0);
					}
				
					ShiftTheArray(block5Array);
					
					runtrans = true;
				
				
					hideMarmid  = true;
				
				}
				break;
		
		}
	}
	
	/// <summary>
	/// Rotates left by one, so {3,4,5} becomes {4,5,3}; an empty array throws at array[0].
	/// </summary>
	public void ShiftTheArray(int[] array)
	{
		int value = array[0];
		
		for(int i = 0;i<array.Length-1;i++)
		{
			array[i] = array[i+1];
			
		}
		
		array[array.Length-1] = value;
		
	}
	
	public void PrintArray(int[] arr)
	{
		
		for(int i =0; i< arr.Length ; i++)
		{
		}
	
	}
	
	
	public void ChangeBackGround(string index)
	{
		// Unknown names fall back to index 0; "newbeach" needs bGround to hold at least seven
		// sprites.
		int id = 0;
		
		if(index == "beach")
		{
			id =0;
		}
		else if (index == "sea")
		{
			id =2;
		}
		else if (index == "sand")
		{
			id = 1;
		}
		else if (index == "water")
		{
			id = 3;
		}
		else if (index == "reward")
		{
			id = 4;
		}
		
		
		if(index == "dotGame")
		{
			id = 5;
		}
		
		if(index == "newbeach")
		{
			id = 6;
		}
		
		bRenderer.sprite = bGround[id];
	}
	
	void PrintArray()
	{
	}
	
	
	
}
