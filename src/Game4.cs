using UnityEngine;
using System.Collections.Generic;
using Prime31;
public class Game4 : MonoBehaviour {
	
	
	public Sprite[] imageArray;
	
	//positions of boxes on screen
	public Vector2 boxPosition;
	public float xFactorOfBox;
	
	//position of numbers on screen
	public Vector2 numberPosition;
	public float xFactorOfNumber;
	
	public Transform boxParent;
	
	public Transform numberParent;
	public List<int> finalNumbers=new List<int> ();
	public List<int> optionalNumbers=new List<int> ();
	
	
	public List<GameObject> activeGameObjects=new List<GameObject> ();
	
	[HideInInspector]
	public List<int> opt = new List<int> ();
	
	public GameObject[] answer;
	public GameObject numberPrefeb;
	public GameObject answerBoxPrefeb;
	public GameObject optionPrefeb;
	
	public int startingNumber;
	public int numbersRequired;
	public int rightAnswerCount;
	
	public List<string> numberNametoDeactivateCollider=new List<string>();
	//store the 3 box/number in a list to turn off/on the collider during drag
	
	//used to move the turtle 
	public int targetTurtle;
	public float turtleSpeed;
	public Vector3[] assetPosition;
	
	public tk2dTextMesh text;
	
	//to count the number of active game object
	[HideInInspector]
	public int activeGameObjectCount ;
	//background
	public GameObject bg;
	public bool check;
	
	//to keep track of audio
	private delegate void SoundDelegate(int num, float pitch);
	private SoundDelegate soundDelegate;
	public bool isArabic;
	public AudioClip[] gameAudioClip;
	public AudioSource gameAudioSource;
	
	public GameObject title;
	public float pitch;

	// Use this for initialization
	void OnEnable () {
		// show character and background
		controller.s_instance.EnableCharacter("noor");
		controller.s_instance.ChangeBackGround("beach");
		
		FlurryAnalytics.logEvent("User is playing drag the number game");
		
		if(PlayerPrefs.GetInt("GameFormat")==0)
		{
			soundDelegate=SoundManager.m_instance.ArabicNumberVoice;
			
			pitch=1;
			isArabic=true;
		}
		else
		{
			soundDelegate=SoundManager.m_instance.ArabicNumberVoice;
			pitch=1;
			
			isArabic=false;
		}
		
		
		//instruction /message text
		text.text="Drag The Missing Number Into The box.";
		activeGameObjectCount=0;
		// Range's upper bound is exclusive, so the start is 1 to 6 and the five-number run never
		// goes above 10, which MakingOptionTurtle relies on.
		startingNumber=Random.Range(1,7);//vary it according to level
		check=false;
		if(PlayerPrefs.HasKey("LevelOfMissingNumber"))	
		{
			//to retrorive the leve of the number sequence
			numbersRequired = PlayerPrefs.GetInt("LevelOfMissingNumber");
		}
		else
		{
			//to create the key
			PlayerPrefs.SetInt("LevelOfMissingNumber",0);
			numbersRequired=0;
		}
		
		//vary the level of missing number
		numbersRequired=numbersRequired%3+1;//for level 1,2,3 sets
		
		// The new level is saved now, so the next visit to this game moves on to the next gap
		// count.
		PlayerPrefs.SetInt("LevelOfMissingNumber",numbersRequired);
		
		//method to generate numbers according to the SN(starting number) and no of numbers required to answer
		//numbersRequired = number of boxes to be filled
		finalNumbers=MathX.GenrateTheRandomList(startingNumber,5,numbersRequired);
		
		// With 3 gaps all three turtles carry right answers, so no wrong options are needed.
		if(numbersRequired<3)
		{
			//this will generate the option turle number which is not in s.e. 
			optionalNumbers = MathX.GenrateTheRandomListWithoutTheRequiredNumbers(10,3-numbersRequired,finalNumbers);
			
			targetTurtle=Random.Range(0,3);
		}
		
		
		
		rightAnswerCount=0;
		//iterating on 5 boxes/number
		for(int i=0;i<5;i++)
		{
			if( finalNumbers.Contains(startingNumber+i))
			{
				//Making the pos of both box and number
				MakingNumberOrBox(i,startingNumber + i,1);
			}
			else
			{
				//Making the pos of both box and box
				MakingNumberOrBox(i,startingNumber+i,0);
			}
		}
		//Iterating on 3 turtle 
		MakingOptionTurtle();
		
		ColliderOption(false);
		
		//disable the number,box,turtle(only 8)
		for(int i=0;i<8;i++)
		{
			activeGameObjects[i].SetActive(false);
		}
		// Waits 1.5 seconds before the spoken instruction, and the reveal starts only after that
		// clip ends.
		Invoke("Voice",1.5f);
		
	}
	
	/*
	 * Play the audio to say that drop the missing number
	 * 
	 */
	void Voice()
	{
		gameAudioSource.clip = gameAudioClip[0];
		gameAudioSource.pitch =1;
		gameAudioSource.Play();
		// Adds 0.3 seconds after the instruction clip so the first reveal does not overlap it.
		Invoke("Displayobjects",gameAudioSource.clip.length+0.3f);	
	}
	
	
	void OnDisable()
	{
		if(title!=null)
		{
			title.SetActive(false);
		}

		//removing everything
		finalNumbers.Clear();
		optionalNumbers.Clear();
		opt.Clear();
		// The list must be emptied as well as destroyed, because the next enable appends again and
		// the fixed indices 0-7 assume it starts empty.
		DeletingEveryThing();
		
		numberNametoDeactivateCollider.Clear();
		
		nuCollider.Clear();
	}
	
	

	// Update is called once per frame
	void Update () 
	{
		if(check)
		{
			// Index 7 is the last turtle. Once it has moved past x 0.86 the options become
			// draggable, and this happens only once per round because check is cleared.
			if(activeGameObjects[7].transform.localPosition.x<0.86f)
			{
				check=false;
				ColliderOption(true);
			}
		}
	}
	
	
	public List<GameObject> nuCollider=new List<GameObject>();
	void MakingNumberOrBox(int pos,int numberToDisplay,int opt)
	{
		GameObject numberObj;
		if(opt==0)
		{
			numberObj = GameObject.Instantiate(numberPrefeb) as GameObject;
			numberObj.name=numberToDisplay.ToString();
			
			//for specific number like 1-6
			
			numberObj.GetComponent<SpriteRenderer>().sprite= ChangingSprite(numberToDisplay);
			numberObj.transform.parent = numberParent;
			numberObj.transform.localPosition = new Vector3(pos*xFactorOfNumber+numberPosition.x,numberPosition.y,0.0f);
			numberObj.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			// Only the visible numbers are kept here so that ColliderActivate can toggle their
			// BoxColliders while a turtle is being dragged.
			nuCollider.Add(numberObj);
		}
		else 
		{
			
			numberObj = GameObject.Instantiate(answerBoxPrefeb) as GameObject;
			numberObj.name="AnswerBox" + pos.ToString();
			numberObj.transform.parent = boxParent;
			numberObj.transform.localPosition = new Vector3(pos*xFactorOfBox+boxPosition.x,boxPosition.y,0.0f);
		}
		
		activeGameObjects.Add(numberObj);	
	}
	
	
	
	
	
	void MakingOptionTurtle()
	{
		//to know the number which is not in selection so that to identify the right answer among the 3 option 
		List<int> tempNumberList = new List<int>();
		// Candidates 0-10 minus the five run numbers leave six numbers that cannot be right
		// answers, which are used for the wrong turtles.
		for(int a=0;a<11;a++)
		{
			tempNumberList.Add(a);
		}
		tempNumberList.Sort();
		//final number 
		
		for(int a=0;a<5;a++)
		{
			//Removing the item from the list 
			tempNumberList.RemoveAt(tempNumberList.IndexOf(startingNumber + a));
		}
		
		if(numbersRequired==2)
		{
			//if 2 numbers are required then the drag option will be more than the right optio so
			opt = MathX.GenrateTheRandomList(0,3,2);//to set which number should have ceclection
		}
		else if(numbersRequired == 1)
		{
			opt = MathX.GenrateTheRandomList(0,3,1);//to set which number should have collider
		}
		
		// n walks through finalNumbers in order, so right answers are assigned to the chosen
		// turtles in ascending turtle index.
		int n=0;
		for(int a=0;a<3;a++)
		{
			GameObject optionObj=GameObject.Instantiate(optionPrefeb) as GameObject;
			optionObj.name="Option"+a.ToString();
			optionObj.transform.parent = this.gameObject.transform;
			if(numbersRequired==3)
			{
				optionObj.transform.FindChild("Number").GetComponent<SpriteRenderer>().sprite=ChangingSprite(finalNumbers[a]);
				
				optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().rightAnswer=true;
				optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().isdragging=true;
				optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().target=this.gameObject;
				// activeGameObjects.Count is 5, 6 or 7 at this point, so each turtle receives its
				// own index in the list.
				optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().numberOption=activeGameObjects.Count;
				// The child is renamed to its offset from startingNumber, for example 7 - 5 = "2".
				// The name is recorded in turtle order so that ColliderActivate can find it with
				// FindChild.
				string temp=(finalNumbers[a]-startingNumber).ToString();
				optionObj.transform.FindChild("Number").gameObject.name=temp;
				numberNametoDeactivateCollider.Add(temp);
			}
			else if(numbersRequired == 2 || numbersRequired == 1)
			{
				if(opt.Contains(a))
				{
					optionObj.transform.FindChild("Number").GetComponent<SpriteRenderer>().sprite=ChangingSprite(finalNumbers[n]);
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().rightAnswer=true;
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().isdragging=true;
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().target=this.gameObject;
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().numberOption=activeGameObjects.Count;
					string temp=(finalNumbers[n]-startingNumber).ToString();
					optionObj.transform.FindChild("Number").gameObject.name=temp;
					numberNametoDeactivateCollider.Add(temp);
					n++;
				}
				else
				{
					int index = Random.Range(1,tempNumberList.Count);
					int no =tempNumberList[index];
					tempNumberList.RemoveAt(index);
					optionObj.transform.FindChild("Number").GetComponent<SpriteRenderer>().sprite=ChangingSprite(no);
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().rightAnswer=false;
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().isdragging=true;
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().target=this.gameObject;
					optionObj.transform.FindChild("Number").GetComponent<DragingNumberGame4>().numberOption=activeGameObjects.Count;
					// The sprite name must parse as an integer, because the offset is taken from
					// the sprite's name.
					string temp=(int.Parse(optionObj.transform.FindChild("Number").GetComponent<SpriteRenderer>().sprite.name)-startingNumber).ToString();
					optionObj.transform.FindChild("Number").gameObject.name=temp;
					numberNametoDeactivateCollider.Add(temp);
				}
				
			}
			
			optionObj.GetComponent<TurtleAnimation>().turtlePos = assetPosition[a];
			optionObj.GetComponent<TurtleAnimation>().speed =turtleSpeed;
			
			activeGameObjects.Add(optionObj);
			
			
		}
		// This lets Update enable the turtle colliders once the turtles have arrived.
		check=true;
	}
	
	
	void DeletingEveryThing()
	{
		
		while(activeGameObjects.Count>0)
		{
			GameObject tempGameobject=activeGameObjects[0];
			activeGameObjects.RemoveAt(0);
			GameObject.Destroy(tempGameobject);
		}
		activeGameObjects.Clear();
	}
	
	
	void CheckingEndCondition()
	{
		//play the audio of congratumation
		SoundManager.m_instance.SignVoice(9,1.0f);
		
		rightAnswerCount++;
		// The round ends only when the count of right drops equals the number of gaps.
		if(rightAnswerCount == numbersRequired)
		{
			//game completed only
			text.text = "Game finished You completed the filling " + numbersRequired.ToString() + " boxes";
			Debug.Log("game finished");
			
			controller.s_instance.runAnimation(controller.animationToRun.noor_right,0);
			SoundManager.m_instance.RightAudioClip(6);
			//restore the home button
			controller.s_instance.HideHomeButton(false);
			
			//turnoff all the collider on the object
			ColliderOption(false);
			
		}
		else
		{
			//rright answer but game isnt completed
			controller.s_instance.runAnimation(controller.animationToRun.noor_right,1);
			SoundManager.m_instance.RightAudioClip(4);
		}
	}
	
	void ColliderOption (bool value)
	{
		// This assumes exactly 8 entries with the boxes and numbers first. Those can carry either
		// a 2D or a 3D collider, while each turtle keeps its Collider2D on a child.
		for(int a=0;a<8;a++)
		{
			
			
			//if the current activegameobject is in the box part on the screen
			if(a<5)
			{
				if(activeGameObjects [a].gameObject.GetComponent<Collider2D> ()!=null)
				{
					activeGameObjects [a].gameObject.GetComponent<Collider2D> ().enabled = value;
					continue;
				}
				else if(activeGameObjects[a].gameObject.GetComponent<Collider>()!=null)
				{
					activeGameObjects[a].gameObject.GetComponent<Collider>().enabled=value;
				}
				
				//continueing to next activegameobject
				continue;
			}
			
			//if control reach this point means this is turtle group
			activeGameObjects[a].GetComponentInChildren<Collider2D>().enabled = value;
			
		}
	}
	
	
	/*
	 * Enables everthing , enables box,number and option, one by one with sound
	 * 
	 * */
	void Displayobjects()
	{
		//game is still going on initialising condition
		if(activeGameObjectCount < activeGameObjects.Count)
		{
		
		//if the active game  object is 5 then they are box or number or turtle
		//5 to determine turtle of option
		if(activeGameObjectCount<5)
		{	
			//checking if the activegameobjects parent is number or is box 
			if(activeGameObjects[activeGameObjectCount].transform.parent.gameObject.name=="numbers")
			{	
				// Numbers are spoken and followed by a 0.8 second pause. Boxes are silent but wait
				// 1.7 seconds, and turtles wait 0.8 seconds.
				SoundManager.m_instance.SignVoice(9,1.0f);	
				
				//calling through delegate either english or arabic voice+style
				soundDelegate(int.Parse(activeGameObjects[activeGameObjectCount].name),pitch);
				Invoke("Displayobjects",0.8f);
				
			}
			else if(activeGameObjects[activeGameObjectCount].transform.parent.gameObject.name=="AnswerBoxs")
			{
				Invoke("Displayobjects",1.7f);	
			}
		}
		else
		{
			Invoke("Displayobjects",0.8f);	
		}
		
			//showing the objects one by one
			activeGameObjects[activeGameObjectCount].SetActive(true);
		}
		
		
		activeGameObjectCount++;
		// After the last object is shown, pending calls are cancelled so that the counter cannot
		// keep advancing.
		if(activeGameObjectCount==activeGameObjects.Count)
		{
			//restore the home button
			controller.s_instance.HideHomeButton(true);
			
			//stop unwanted invoking of this function
		    CancelInvoke("Displayobjects");
			
			
			
		}
		
	}
	
	
	void Restart()
	{
		bg.SendMessage("finishedGame");
	}
	
	/// <summary>
	/// opt is the index of the dragged turtle (5-7), or 0 when a drag ends. A nonzero value
	/// disables every other turtle's number and all visible number colliders, and 0 turns them all
	/// back on.
	/// </summary>
	public void ColliderActivate(int opt)
	{
		
		int numberOptToDeactivate=0;
		
		
		for(int i=5;i<8;i++)
		{
			
			// The name at position i-5 belongs to turtle i, because the names were added in
			// creation order.
			string deactivate=numberNametoDeactivateCollider[numberOptToDeactivate];
			
			if(opt!=0)
			{
				
				if(i!=opt)
				{
					activeGameObjects[i].transform.FindChild(deactivate).GetComponent<Collider2D>().enabled=false;
				}
			}
			else
			{
				
				activeGameObjects[i].transform.FindChild(deactivate).GetComponent<Collider2D>().enabled=true;
			}
			numberOptToDeactivate++;
		}
		
		bool t;
		
		if(opt!=0)
		{
			t=false;
		}
		else
		{
			t=true;
		}
		
		for(numberOptToDeactivate=0;numberOptToDeactivate<nuCollider.Count;numberOptToDeactivate++)
		{
			nuCollider[numberOptToDeactivate].GetComponent<BoxCollider>().enabled=t;
		}
	}
	
	
	Sprite ChangingSprite(int num)
	{
		if(isArabic)
		{
			// In this mode the number is used directly as an index into imageArray, so the array
			// needs entries for 0-10.
			return imageArray[num];
		}
		else
		{
			return controller.s_instance.GetIndianNumber(num);
		}
	}
	
	
	void PrintList(List<int> L,string msg)
	{
		Debug.Log(msg);
		for(int i=0;i<L.Count;i++)
		{
			Debug.Log("L[" + i + "] = " + L[i]);	
		}
	}
}
