/*
 * Runs a join-the-dots round. On enable it picks a stored sketch, sets the dot numerals for the
 * chosen format, and hides the dots and the picture. It then reveals the dots one by one on a
 * timer and plays a guide animation that draws the first segment and takes it back. In Update the
 * player presses the current dot and drags a line that snaps onto the next dot. After the last dot
 * the closing segment is drawn, the picture fades in, a clip plays and the controller ends the
 * game. OnDisable moves on to the next sketch.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using AssemblyCSharp;

public class Game5 : MonoBehaviour
{

	public float timeOfPointsAppearing;
	public Sprite[] ArabicNumber;
	public Sprite[] indianNumber;

	//sketches
	public GameObject[] sketches;
	/// <summary>
	/// OnEnable fills this with the sketch's dots in name order "1", "2" and so on. The extra last
	/// slot repeats the first dot so the line closes the shape.
	/// </summary>
	public GameObject[] arrayOfPoints;
	public GameObject current;
	public GameObject next;
	/// <summary>
	/// Index of the last committed line vertex. The line's drawEnd is set to it, or to one past it
	/// while a segment is being dragged or shown.
	/// </summary>
	public int index;
	public int target;

	public VectorLine myLine;
	public Vector3 abc;
	/// <summary>
	/// True while the player drags from the current dot. CheckTouch then looks for the next dot
	/// instead of the current one.
	/// </summary>
	public bool run;

	public Material mat;

	public float widthOfLine;
	/// <summary>
	/// While true, Update ignores input. OnEnable sets it, RemoveLine clears it after the guide
	/// animation, and reaching the last dot sets it again.
	/// </summary>
	public bool finish;
	/// <summary>
	/// Count of dots plus one for the closing point, so a sketch with 5 dots gives 6 line vertices.
	/// </summary>
	public int size;

	public float ScalingFactor;

	public SpriteRenderer sp;

	public float aplhaDuration;

	private GameObject targetToSketch;
	public int selectedObj;

	public bool done;
	public Transform a, b;
	public bool runFirstTime;
	public GameObject text;

	public int numV;

	public AudioClip touchClip;
	private delegate void SoundDelegate(int num, float pitch);
	/// <summary>
	/// Set while the first guide animation plays. Update then lets a press on the current dot cut
	/// it short.
	/// </summary>
	public bool gameRunningFirstTime;

	/// <summary>
	/// Set by ActivateTheGlow while a repeated hint runs, so a touch on current can cancel it.
	/// </summary>
	public bool runningAnimation;

	public AudioSource gameAudioSource;

	/// <summary>
	/// Marks that RunAnimation has drawn the demo segment to next, which RemoveLine must take back.
	/// </summary>
	public bool secondLineAnimation;

	public float widthFac;

	public bool Arabic;

	public float pitch;

	public AudioClip[] fishNames;

	private SoundDelegate soundDelegate;

	public string start ="1";
	/// <summary>
	/// Position in arrayOfPoints for the timed reveal in AnimationOnComplete and for the cleanup
	/// loop in HideCircleAfterCompletion.
	/// </summary>
	private int pointIndex;

	private void OnEnable(){
		// A stored format of 0 makes GetSprite use ArabicNumber. Any other value makes it use
		// indianNumber.
		if (PlayerPrefs.GetInt ("GameFormat") == 0) {
			Arabic = true;
		} else {
			Arabic = false;
		}


		Prime31.FlurryAnalytics.logEvent ("User started, join the dots game");

		soundDelegate = SoundManager.m_instance.ArabicNumberVoice;

		pitch = 1f;
		Vector3 screenPos = Camera.main.WorldToScreenPoint(a.position);
		Vector3 screenPos2 = Camera.main.WorldToScreenPoint(b.position);
		runFirstTime = true;
		runningAnimation = false;
		secondLineAnimation = false;
		
		numV = 0;
		// Line width in pixels is the horizontal screen distance between a and b less widthFac.
		// With a and b 120 pixels apart and widthFac 20, the width is 100.
		widthOfLine = Mathf.Abs(screenPos.x - screenPos2.x) -widthFac;
		controller.s_instance.ChangeBackGround ("sand");
		controller.s_instance.EnableCharacter ("non");

		// The same stored index selects the clip in fishNames in GameFinish, so sketches and
		// fishNames must line up.
		if (PlayerPrefs.HasKey ("targetToSketch")) {
			selectedObj =PlayerPrefs.GetInt ("targetToSketch");
		} else {
			PlayerPrefs.SetInt ("targetToSketch", 0);
			selectedObj = 0;
		}


		targetToSketch = sketches[selectedObj];

		targetToSketch.SetActive(true);
		Color tmpColor = targetToSketch.transform.FindChild("pic").GetComponent<SpriteRenderer>().color;
		// Alpha 0 hides the finished picture until colorSplashTog fades it back in.
		targetToSketch.transform.FindChild("pic").GetComponent<SpriteRenderer>().color = new Color(tmpColor.r,tmpColor.g,tmpColor.b,0);

		size = targetToSketch.transform.FindChild("points").childCount+1;
		Vector3[] lineArray = new Vector3[size];
		
		for(int i=0;i<size;i++)
		{
			lineArray[i] = Vector3.zero;
		}
		
		arrayOfPoints = new GameObject[size];
		int f=1;
		for (int i = 0; i < size-1; i++) {
			
			arrayOfPoints[i] = targetToSketch.transform.FindChild("points").transform.FindChild(f.ToString()).gameObject;
			// Dots past the tenth use two numeral sprites. The first is set to 1, and the second
			// keeps the digit named by its current sprite, mapped to the chosen set. The tenth dot
			// calls GetSprite(10), so each sprite array needs at least 11 entries.
			if(i>9)
			{
				
				arrayOfPoints[i].transform.FindChild("Number").transform.FindChild("Number1").GetComponent<SpriteRenderer>().sprite = GetSprite(1);
				int number2 = int.Parse(arrayOfPoints[i].transform.FindChild("Number").transform.FindChild("Number2").GetComponent<SpriteRenderer>().sprite.name);
				arrayOfPoints[i].transform.FindChild("Number").transform.FindChild("Number2").GetComponent<SpriteRenderer>().sprite = GetSprite(number2);
			}
			else{	
				arrayOfPoints[i].transform.FindChild("Number").GetComponent<SpriteRenderer>().sprite = GetSprite(i+1);

			}
			
			arrayOfPoints[i].SetActive(false);
			f++;
		}
		// The closing slot repeats the first dot. With dots 0 to 4, slot 5 is dot 0 again.
		arrayOfPoints[size-1] =arrayOfPoints[0];
		
		current = arrayOfPoints[0];
		next = arrayOfPoints[1];



		myLine = new VectorLine("MyLine", lineArray, mat, widthOfLine, LineType.Continuous, Joins.Weld); 
		myLine.drawEnd = index + 1;
		abc = myLine.points3[0];
		finish = true;
		run = false;

		// The intro audio starts at 2 seconds. The dot reveal starts at 5 seconds: 4 here plus the
		// 1-second delay in StartTheGame.
		Invoke("StartTheGame", 4);
		Invoke ("InvokeText", 2);
	}

	private void InvokeText ()
	{
		gameAudioSource.pitch = 1f;
		gameAudioSource.Play ();
	}

	private void StartTheGame()
	{
		InvokeRepeating("AnimationOnComplete", 1, timeOfPointsAppearing);
	}
	
	
	private void OnDisable(){
		// Advances to the next sketch for the next enable, wrapping round. With 3 sketches, index
		// 2 becomes 0.
		selectedObj++;
		selectedObj = selectedObj % sketches.Length;
		PlayerPrefs.SetInt ("targetToSketch" , selectedObj);
		if (text != null) {
			text.SetActive (false);		
		}
		// Stops pending timers and coroutines before the dots are reset and the line is destroyed.
		CancelInvoke ();
		pointIndex = 0;
		StopAllCoroutines ();
		HideCircleWithBoundry ();
		targetToSketch.SetActive (false);
		targetToSketch = null;
		index = 0;
		
		VectorLine.Destroy (ref myLine);




	}
	
	void AnimationOnComplete()
	{
		// pointIndex walks only the real dots, 0 to Length-2, and skips the repeated closing point.
		if (pointIndex != arrayOfPoints.Length - 1) {
						// On the first pass each call shows one dot with a sound. On other passes
						// it pulses that dot's number and counts it in numV.
						if (runFirstTime) {
								arrayOfPoints [pointIndex].SetActive (true);
								SoundManager.m_instance.SignVoice (10, 1f);
						} else {
								iTween.ScaleFrom (arrayOfPoints [pointIndex].transform.FindChild ("Number").gameObject, iTween.Hash ("x", ScalingFactor, "y", ScalingFactor, "time", 1.5f));
								numV++;
								
						}
						pointIndex++;
				} else {
						CancelInvoke ("AnimationOnComplete");

						// After the first reveal, the guide animation starts one and a half
						// seconds later, and gameRunningFirstTime lets a press interrupt it.
						if (runFirstTime) {
							
								runFirstTime = false;
								gameRunningFirstTime = true;

								controller.s_instance.HideHomeButton(true);
								Invoke ("RunLineAnimation",1.5f);

						}
						else
								Invoke ("FadeOut", 1.5f);
				}
	}
	
	/// <summary>
	/// First step of the guide animation. It anchors the line at current, lights its bordered
	/// circle, and one second later RunAnimation extends the line to next.
	/// </summary>
	void RunLineAnimation(){
		
		myLine.points3[index] = new Vector3(current.transform.localPosition.x, current.transform.localPosition.y, -0.5f);
		if (!current.transform.FindChild ("circleWithBoder").gameObject.activeSelf) {
			current.transform.FindChild ("circle").gameObject.SetActive (false);
		

			current.transform.FindChild ("circleWithBoder").gameObject.SetActive (true);
			if (current.name == "0")
				iTween.ScaleFrom (current, iTween.Hash ("x", ScalingFactor, "y", ScalingFactor, "time", 1f));

		} 

		Invoke ("RunAnimation",1);
	}
	
	
	void RunAnimation(){
		

		int nextPoints = index + 1;

		myLine.points3[nextPoints] = new Vector3(next.transform.localPosition.x, next.transform.localPosition.y, -0.5f);
		

		
		// index moves ahead so drawEnd covers the demo segment. RemoveLine steps it back two
		// seconds later.
		index = index +1;
		secondLineAnimation = true;


		iTween.ScaleFrom(next,iTween.Hash("x",ScalingFactor,"y",ScalingFactor,"time",0.5f));
		next.transform.FindChild("circle").gameObject.SetActive(false);

		next.transform.FindChild("circleWithBoder").gameObject.SetActive(true);
		myLine.drawEnd = index;
		myLine.Draw3D ();
		Invoke ("RemoveLine",2);
		

	}
	
	void RemoveLine(){
		
		
		// The clamp keeps index at 0 when no step was made, for example when CheckTouch calls this
		// after RunLineAnimation alone.
		index = index - 1;
		if (index < 0) {
				index = 0;
		}
		next.transform.FindChild ("circle").gameObject.SetActive (true);

		next.transform.FindChild ("circleWithBoder").gameObject.SetActive (false);

		myLine.drawEnd = index;
		myLine.Draw3D ();

		if (gameRunningFirstTime) {
		
			gameRunningFirstTime = false;
		}


		if (secondLineAnimation) {
			
			secondLineAnimation = false;
		}



		if(runningAnimation){
			runningAnimation = false;
		}
		// Clearing finish hands control to the player in Update.
		finish = false;
		
		
	}
	
	void Update()
	{
		// During the first demo, finish is still true, so a press is checked here. Pressing the
		// current dot stops the demo.
		if (gameRunningFirstTime) {
				if (Input.GetMouseButton(0)) {
						CheckTouch (Input.mousePosition);
				}
		}



		if (!finish) {
						if (Input.GetMouseButton (0)) {
								CheckTouch (Input.mousePosition);
						}
		
						// DrawLine runs only after CheckTouch has started a drag from the current
						// dot.
						if (Input.GetMouseButton (0) && run == true) {
								DrawLine (Input.mousePosition);
						}

						if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
						{
								foreach (Touch touch in Input.touches) 
								{
										if (touch.phase == TouchPhase.Ended) 
										{
												// Release drops the dragged segment by drawing only
												// up to the committed vertex.
												myLine.drawEnd=index;
												myLine.Draw3D();
												
												run=false;
												
												if (!finish) 
												{
														// Lifting the finger leaves the line at the last
														// reached dot and schedules the glow hint again,
														// in place of one still pending. Touching current
														// cancels it.
														CancelInvoke("ActivateTheGlow");
														Invoke("ActivateTheGlow",4.5f);
												}
												run=false;
										}
								}
						}
						else
						{
				// On other platforms, mouse release does the same with a shorter 2.5-second hint
				// delay.
				if (Input.GetMouseButtonUp (0)) {
						myLine.drawEnd = index;
						myLine.Draw3D ();
			
						if (!finish) {
								CancelInvoke ("ActivateTheGlow");
								Invoke ("ActivateTheGlow", 2.5f);

						}
			
						run = false;
				}
						}
			
						if (done) {
				done = false;
			
			
		}
	}
}
	
	void CheckTouch(Vector3 pos){
		// Hit testing takes the 2D collider under the point in world space, so the collider's
		// object must be the dot itself for the comparisons with current and next.
		Vector3 wp= Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D colliderPos = Physics2D.OverlapPoint(touchPos);
		
		if (colliderPos) {
			
			if(!run)
			{
			

					// Starting a drag stops any running demo or hint and removes its demo segment
					// before the line is anchored at current.
					if (colliderPos.transform.gameObject == current) {



						if (gameRunningFirstTime) {
				
							gameRunningFirstTime = false;
							CancelInvoke ("RunLineAnimation");
							CancelInvoke ("RunAnimation");
							CancelInvoke ("RemoveLine");
							RemoveLine ();
						}

					
						if (runningAnimation) {
				
							runningAnimation = false;
							CancelInvoke ("RunLineAnimation");
							CancelInvoke ("RunAnimation");
							CancelInvoke ("RemoveLine");
							if(secondLineAnimation==true){
								RemoveLine();
								secondLineAnimation = false;
							}

				
						}
						myLine.points3 [index] = new Vector3 (current.transform.position.x, current.transform.position.y, -0.5f);
						CancelInvoke ("ActivateTheGlow");


						if (!current.transform.FindChild ("circleWithBoder").gameObject.activeSelf) {
							current.transform.FindChild ("circle").gameObject.SetActive (false);
						
						

							current.transform.FindChild ("circleWithBoder").gameObject.SetActive (true);
							if (current.name == "0")
								iTween.ScaleFrom (current, iTween.Hash ("x", ScalingFactor, "y", ScalingFactor, "time", 1f));

						} else {
								// Clears the cyan tint that ActivateTheGlow puts on the border.
								current.transform.FindChild ("circleWithBoder").GetComponent<SpriteRenderer> ().color = Color.white;
						}
				
						run = true;
					}
				}
			else{
				
				if(colliderPos.transform.gameObject == next){
					SoundManager.m_instance.PlaySound (touchClip, 1f);
					// The dot's object name must parse as an integer, because it selects the
					// spoken number.
					soundDelegate(int.Parse(colliderPos.transform.gameObject.name),pitch);
					int nextPoints = index + 1;
					myLine.points3[nextPoints] = new Vector3(next.transform.position.x, next.transform.position.y, -0.5f);
					
					index = index +1;
	
					
					
					iTween.ScaleFrom(next,iTween.Hash("x",ScalingFactor,"y",ScalingFactor,"time",0.5f));
					next.transform.FindChild("circle").gameObject.SetActive(false);

					next.transform.FindChild("circleWithBoder").gameObject.SetActive(true);
					// While next is not the last dot, the pair moves one step ahead. With 5 dots
					// (Length 6), reaching index 3 gives 3 < 4, so current becomes dot 3 and next
					// becomes dot 4.
					if(index < arrayOfPoints.Length-2)
					{
						current = arrayOfPoints[index];
						int nextPips = index+1;
						next = arrayOfPoints[nextPips];
					}
					else
					{
						// In that example, reaching index 4 sets next to slot 5, which is dot 0.
						// That closing segment is drawn without another touch, and index ends at
						// 5.
						int nextPips = index+1;
						next = arrayOfPoints[nextPips];
					
						myLine.points3[nextPips] = new Vector3(next.transform.localPosition.x, next.transform.localPosition.y, -0.5f);
						index 	= index +1;
						
						myLine.drawEnd=index;
						myLine.Draw3D();
						
						
						pointIndex=0;


						
						controller.s_instance.ChangeBackGround("dotGame");
						Invoke("FadeOut",2);
						// Locks input. FadeOut runs two seconds later.
						finish = true;
						
					 }
					}
			
			}
		}
		
	}
	
	void DrawLine(Vector3 mousePos)
	{

		Vector3 wp= Camera.main.ScreenToWorldPoint(mousePos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		
		// The guard keeps index+1 inside the line's vertices. The free end follows the finger, and
		// the CheckTouch call advances the line when the finger crosses next.
		if(index < arrayOfPoints.Length-1)
		{
			myLine.points3[index+1] = new Vector3(touchPos.x, touchPos.y, -0.5f);
			CheckTouch (mousePos);
			myLine.drawEnd=index+1;
			myLine.Draw3D();
		}
		
	}

	/// <summary>
	/// Same steps as the Vector3 overload, for a 2D screen position.
	/// </summary>
	void DrawLine(Vector2 mousePos)
	{
		
		Vector3 wp= Camera.main.ScreenToWorldPoint(mousePos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);

		
		if(index < arrayOfPoints.Length-1)
		{
			myLine.points3[index+1] = new Vector3(touchPos.x, touchPos.y, -0.5f);
			CheckTouch (mousePos);
			myLine.drawEnd=index+1;
			myLine.Draw3D();
		}
		
	}

	void FadeOut()
	{
		// Fades the picture in while the dot markers are hidden. GameFinish runs four seconds
		// later.
		StartCoroutine(colorSplashTog(aplhaDuration,targetToSketch.transform.FindChild("pic").GetComponent<SpriteRenderer>()));


		pointIndex = 0;
		HideCircleAfterCompletion ();

		Invoke ("GameFinish",4f);

		
	}


	IEnumerator colorSplashTog(float duration, SpriteRenderer sprite)
	{
		// Zeroing the vertices clears the drawn line before the fade.
		myLine.ZeroPoints ();
		myLine.minDrawIndex = 0;
		myLine.Draw3D ();

		float elapsedTime = 0.0f;
		Color toColor = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1f);
		while (elapsedTime < 1.0f) 
		{
			

			// elapsedTime reaches 1 after about duration seconds: with duration 2 at 60 frames per
			// second, that is about 120 frames. Each frame lerps from the current colour, so alpha
			// rises fast at first and lands on 1 once the factor reaches 1.
			elapsedTime += Time.smoothDeltaTime / duration;
			
			sprite.color = Color.Lerp (sprite.color, toColor, elapsedTime);

			yield return null;
		}
	}



	void HideCircleWithBoundry()
	{

		// Restores each dot to its plain circle and turns the last dot's star back on, undoing
		// HideCircleAfterCompletion for the next round.
		for (int i = 0; i < size-1; i++) {
						arrayOfPoints [i].transform.FindChild ("circle").gameObject.SetActive (true);
						arrayOfPoints [i].transform.FindChild ("circleWithBoder").gameObject.SetActive (false);
				}

		arrayOfPoints [size - 2].transform.FindChild ("Star").gameObject.SetActive (true);

		// OnEnable rebuilds the array on the next round.
		arrayOfPoints = null;
	}
	
	void GameFinish()
	{
		SoundManager.m_instance.PlaySound (fishNames[selectedObj], 1f);
		// EndGame waits for the clip's length plus 0.2 seconds.
		Invoke ("EndGame", fishNames[selectedObj].length+0.2f);
	}

	void EndGame()
	{
		CancelInvoke ("EndGame");
		controller.s_instance.GameEndcondion();
	}

	void HideCircleAfterCompletion()
	{
		CancelInvoke ("HideCircleAfterCompletion");
		// Walks from pointIndex, which FadeOut resets to 0, to the last dot. It hides the bordered
		// circles and the star on the last dot.
		while (pointIndex != arrayOfPoints.Length-1) {
						arrayOfPoints [pointIndex].transform.FindChild ("circleWithBoder").gameObject.SetActive (false);

						if (pointIndex == arrayOfPoints.Length - 2) {
								arrayOfPoints [pointIndex].transform.FindChild ("Star").gameObject.SetActive (false);
						} 

						pointIndex++;
				}
		CancelInvoke ("HideCircleAfterCompletion");
			}

	void ActivateTheGlow(){

		// Tints the current dot's border cyan as a hint and replays the guide animation.
		// runningAnimation lets a touch on current cancel it.
		current.transform.FindChild("circleWithBoder").GetComponent<SpriteRenderer>().color = new Color(0f,234f/255f,1f,1f);

		runningAnimation = true;
		RunLineAnimation ();
	}


	Sprite GetSprite(int i){

		// i is the numeral to show and indexes the chosen array directly.
		if (Arabic) {
			return ArabicNumber[i];
		}

		else
		return indianNumber[i];

	}
}
