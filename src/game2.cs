/*
 * Runs a balloon game: a target number is announced and the player must tap the balloons carrying
 * that number's set prefab. OnEnable picks the target and how many correct balloons to launch,
 * then plays the intro voices and calls init. init picks decoy numbers, and run starts a repeating
 * spawner that launches three balloons per round. Odd rounds hold one correct balloon among two
 * decoys, and even rounds hold three decoys. Rounds restart through the runFunctionAgain flag
 * checked in Update. When the correct-balloon total reaches requiredSet, the score text moves to
 * the centre and grows, and the spoken result leads to controller's end call.
 */
using System.Collections.Generic;
using UnityEngine;

public class game2 : MonoBehaviour
{
    /// <summary>
    /// Pool of candidate decoy numbers, 1 to 6 minus the target; finaltwoNumber moves random picks
    /// out of it.
    /// </summary>
    public List<int> num = new List<int>();

    /// <summary>
    /// Decoy numbers for the current round, sorted and consumed in order by setMaking through
    /// setBallonCount.
    /// </summary>
    public List<int> finalTwonum = new List<int>();

    public Sprite[] images;

    public bool isFaris = true;

    public GameObject[] prefebList;

    /// <summary>
    /// Three image indices for the round, one per balloon, read through imageNumberCount.
    /// </summary>
    public List<int> imageNumbers = new List<int>();

    public float m_eachBallonInterval;

    public float[] ballonPointsX;

    public float[] ballonPointsY;

    public float[] ballonPointsX1;

    public float[] ballonPointsY1;

    /// <summary>
    /// Target number, 1 to 5; it is shown in title and indexes the correct set prefab.
    /// </summary>
    public int numOfset;

    /// <summary>
    /// Correct balloons launched so far; only odd rounds add one.
    /// </summary>
    public int numOfsetCount;

    /// <summary>
    /// Number of correct balloons to launch before the game ends, 4 to 7.
    /// </summary>
    public int requiredSet;

    /// <summary>
    /// Spawner ticks in the current round; ticks 1 to 3 launch balloons and the fourth ends the
    /// round.
    /// </summary>
    public int count;

    private float delay;

    public float delayTime;

    public bool runFunctionAgain;

    /// <summary>
    /// Round counter starting at 1; its parity decides whether the round holds a correct balloon.
    /// </summary>
    private int opt;

    /// <summary>
    /// Which spawn tick, 1 or 2, carries the correct balloon in an odd round.
    /// </summary>
    private int targetballon;

    private int setBallonCount;

    public int bubblepoped;

    public tk2dTextMesh title;

    public tk2dTextMesh bubblePopedText;

    public GameObject textObj;

    public float speed;

    public bool runAnimation;

    public Transform textObjTransform;

    /// <summary>
    /// Static so each new balloon's scalingGame2 can read it and choose the same launch point as
    /// ballonMaking.
    /// </summary>
    public static int ballonCount;

    public int imageNumberCount;

    public GameObject bubblesObject;

    /// <summary>
    /// Z of the next balloon; each balloon lowers it by 0.1, so later balloons sit at lower z.
    /// </summary>
    private float layer_z = -0.1f;

    public AudioClip[] gameAudioClip;

    public AudioSource gameAudioSource;

    public GameObject HeadingText;

    public float intervalBetweenEachSet;

    public ParticleSystem bubbles;

    public GameObject farisAnimation;

    public GameObject noorAnimation;

    public AudioClip[] aClip;

    public Sprite[] ballonList;

    private int ballonIndex;

    private void OnEnable()
    {
        intervalBetweenEachSet = 1f;
        Prime31.FlurryAnalytics.logEvent("User started the game, pop balloon with X number items");
        controller.s_instance.ChangeBackGround("newbeach");
        controller.s_instance.EnableCharacter("noor");
        bubblesObject.SetActive(false);
        bubblesObject.GetComponent<BubbleGenration>().isFaris = isFaris;
        // Random.Range with ints excludes the upper bound, so the target is 1 to 5 and requiredSet
        // below is 4 to 7.
        numOfset =  Random.Range(1, 6);
        setBallonCount = 0;
        ballonCount = 1;
        count = 0;
        requiredSet = Random.Range(4, 8);
        opt = 1;
        numOfsetCount = 0;
        layer_z = -0.1f;
        bubblepoped = 0;
        title.text = numOfset.ToString();
        bubblePopedText.text = bubblepoped.ToString();
        textObj.transform.localPosition = new Vector3(-0.8343816f, 0.8059172f, 0f);
        textObj.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        runAnimation = false;
        controller.s_instance.HideHomeButton(true);
        // Intro chain: Voice1 plays the first clip, Voice2 speaks the target number, then init
        // starts the first round.
        Invoke("Voice1", 1.5f);
    }

    private void Voice1()
    {
        gameAudioSource.clip = gameAudioClip[0];
        gameAudioSource.pitch = 1f;
        gameAudioSource.Play();
        // Leaves a 0.2 s gap after the clip before the number is spoken.
        Invoke("Voice2", gameAudioClip[0].length + 0.2f);

    }

    private void Voice2()
    {
        gameAudioSource.Stop();
        SoundManager.m_instance.ArabicNumberVoice(numOfset, 1);
        Invoke("init", 1f);
    }

    private void OnDisable()
    {
        if (HeadingText != null)
        {
            HeadingText.SetActive(false);
        }
        if (bubblesObject != null)
        {
            bubblesObject.SetActive(false);
        }
        bubbles.Stop();
        if (farisAnimation != null)
        {
            farisAnimation.SetActive(false);
        }
        if (noorAnimation != null)
        {
            noorAnimation.SetActive(false);
        }
        // Clearing the lists matters because finaltwoNumber only appends; stale decoys would
        // otherwise carry into the next enable.
        resetNumberList();
        count = 0;
        opt = 1;
        CancelInvoke();
        int childCount = transform.childCount;
        // Only children named "ballon", the spawned balloons, are removed; other children stay.
        for (int i = childCount - 1; i >= 0; i--)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name == "ballon")
            {
                Destroy(child);
            }
        }
        // Removing iTween stops a score-text tween that is still running when the game is
        // disabled.
        if (textObj.GetComponent<iTween>() != null)
        {
            Destroy(textObj.GetComponent<iTween>());
        }
    }

    private void Update()
    {
        // Set at the end of a round; on the next frame the number lists are cleared and a fresh
        // round starts.
        if (runFunctionAgain)
        {
            runFunctionAgain = false;
            resetNumberList();
            init();
        }
        if (runAnimation)
        {
            textObj.transform.localPosition = Vector3.MoveTowards(textObj.transform.localPosition, new Vector3(0f, 0f, 0f), Time.deltaTime * speed);
            // MoveTowards returns the target exactly once it is within one step, so comparing with
            // zero does end the move.
            if (textObj.transform.localPosition.x == 0f)
            {
                if (textObj.transform.localPosition.y == 0f)
                {
                    runAnimation = false;
                    // Scheduled once, when the text has reached the centre.
                    Invoke("scalingFunction", 1.5f);
                }
            }
        }
    }

    private void init()
    {
        // finaltwoNumber gets 1 on odd rounds and 0 on even rounds.
        intializeNumberList(numOfset);
        finaltwoNumber(opt % 2);
        targetballon = Random.Range(1, 3);
        imageNumberCount = 0;
        imageNumbers = MathX.GenrateTheRandomList(0, 11, 3);
        Invoke("run", 0.5f);
    }

    private void intializeNumberList(int notincludedNum)
    {
        for (int i = 1; i < 7; i++)
        {
            if (i != notincludedNum)
            {
                num.Add(i);
            }
        }
    }

    private void finaltwoNumber(int reqNum)
    {
        // Odd rounds take 2 decoys to leave room for the correct balloon, and even rounds take 3;
        // target 4 leaves the pool 1, 2, 3, 5, 6, from which an even round might draw 2, 5, 6.
        if (reqNum == 1)
        {
            reqNum = 2;
        }
        else if (reqNum == 0)
        {
            reqNum = 3;
        }
        for (int i = 0; i < reqNum; i++)
        {
            int index =  Random.Range(0, num.Count);
            finalTwonum.Add(num[index]);
            num.RemoveAt(index);
        }
        finalTwonum.Sort();
    }

    private void resetNumberList()
    {
        finalTwonum.Clear();
        num.Clear();
    }

    private void run()
    {
        // The first tick waits intervalBetweenEachSet, 1 s in the first round and 0.1 s
        // afterwards, then repeats every m_eachBallonInterval.
        InvokeRepeating("intializationFunction", intervalBetweenEachSet, m_eachBallonInterval);
    }

    private void intializationFunction()
    {
        count++;
        if (count < 4)
        {
            GameObject ballonObj;
            GameObject setObj;
            // In an odd round with targetballon 2, tick 1 gets a decoy, tick 2 the correct set and
            // tick 3 the second decoy.
            if (opt % 2 == 1 && count == targetballon)
            {
                ballonObj = ballonMaking(1);
                setObj = setMaking(1);
                numOfsetCount++;
            }
            else
            {
                ballonObj = ballonMaking(0);
                setObj = setMaking(0);
            }
            // The set is parented to the balloon's "ballon" child so it travels and scales with
            // it.
            setObj.transform.parent = ballonObj.transform.FindChild("ballon");
            setObj.transform.localPosition = new Vector3(0.02568482f, 0.01290965f, -0.2f);
            setObj.transform.localScale = new Vector3(0.55f, 0.555f, 1f);
            imageNumberCount++;
        }
        else if (numOfsetCount != requiredSet)
        {
            // Round over with too few correct balloons so far: reset the counters and let Update
            // start the next round with a 0.1 s lead-in.
            CancelInvoke();
            count = 0;
            opt++;
            runFunctionAgain = true;
            setBallonCount = 0;
            intervalBetweenEachSet = 0.1f;
        }
        else
        {
            // With requiredSet 4 the game ends after round 7, since rounds 1, 3, 5 and 7 each
            // added one correct balloon.
            CancelInvoke();
            Invoke("textAnimationRun", 4f);

        }
    }

    private GameObject ballonMaking(int i)
    {
        GameObject ballonObj = Instantiate(prefebList[0]) as GameObject;
        // Instantiating runs scalingGame2.OnEnable, which reads ballonCount before the increment
        // below, so both pick the same launch point.
        if (ballonCount % 2 == 1)
        {
            ballonObj.transform.localPosition = new Vector3(1.129685f, -0.6654354f, layer_z);
        }
        else
        {
            ballonObj.transform.localPosition = new Vector3(1.32f, -0.8188497f, layer_z);
        }
        ballonCount++;
        ballonObj.transform.parent = transform;
        ballonObj.name = "ballon";
        // The index ranges from 0 to ballonPointsY1.Length - 2 and is used on ballonPointsY and
        // ballonPointsX, which must be at least that long.
        int num = Random.Range(0, ballonPointsY1.Length - 1);
        ballonObj.GetComponent<scalingGame2>().y = ballonPointsY[num];
        ballonObj.GetComponent<scalingGame2>().x2 = ballonPointsX[num];
        ballonObj.GetComponent<scalingGame2>().interval = 0.5f;
        ballonObj.GetComponent<scalingGame2>().scalingfac = 2f;
        ballonObj.GetComponent<scalingGame2>().animationfinishTime = Random.Range(8f, 10f);
        ballonObj.transform.FindChild("ballon").GetComponent<tapObject>().target = gameObject;
        // Cycles through the first three balloon sprites.
        ballonObj.transform.FindChild("ballon").GetComponent<SpriteRenderer>().sprite = ballonList[ballonIndex % 3];
        ballonIndex++;
        if (i == 1)
        {
            ballonObj.GetComponent<scalingGame2>().rightOne = true;
        }
        else
        {
            ballonObj.GetComponent<scalingGame2>().rightOne = false;
        }
        layer_z -= 0.1f;
        return ballonObj;
    }

    private GameObject setMaking(int i)
    {
        GameObject setObj;
        if (i != 1)
        {
            // Decoys consume finalTwonum in order; an odd round uses two entries and an even round
            // three, matching finaltwoNumber.
            setObj = Instantiate(prefebList[finalTwonum[setBallonCount]]) as GameObject;
            setBallonCount++;
        }
        else
        {
            setObj = Instantiate(prefebList[numOfset]) as GameObject;
        }
        // Every item in one set shows the same image.
        setObj.GetComponent<spriteFilling>().img = images[imageNumbers[imageNumberCount]];
        setObj.GetComponent<spriteFilling>().setImages();
        return setObj;

    }

    public void gameObjectTouch(GameObject go)
    {
        // go is the tapped "ballon" child; its parent holds scalingGame2 and is the object that
        // gets pulsed or destroyed.
        if (!go.transform.parent.GetComponent<scalingGame2>().rightOne)
        {
            iTween.ScaleFrom(go.transform.parent.gameObject, iTween.Hash("x", 1.35f, "y", 1.35, "time", 0.5f));
            SoundManager.m_instance.BubbleWrong();
        }
        else
        {
            controller.s_instance.RunBubblePop(go.transform.parent.localPosition);
            SoundManager.m_instance.BubbleRight();
            SoundManager.m_instance.RightAudioClip(4);
            Destroy(go.transform.parent.gameObject);
            // Only correct balloons count, so bubblepoped is at most requiredSet, which is 7 at
            // most.
            bubblepoped++;
            bubblePopedText.text = bubblepoped.ToString();
        }
        
    }

    public void textAnimationRun()
    {
        runAnimation = true;
        // Also cancels anything still scheduled; Update then moves the text to the centre.
        CancelInvoke();
    }

    public void scalingFunction()
    {

        controller.s_instance.HideHomeButton(false);
        bubblesObject.SetActive(false);
        // iTween sends oncomplete to textObj itself, not to this object; the 1.5 s Invoke is what
        // reaches endGameTwo.
        iTween.ScaleTo(textObj, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 2f, "oncomplete", "endGameTwo"));
        Invoke("endGameTwo",1.5f);
    }
    public void endGameTwo()
    {
        // Drops the pending scheduled call so that a direct call does not run the ending twice.
        CancelInvoke("endGameTwo");
        if (bubblepoped > 0)
        {
            gameAudioSource.Stop();
            // aClip[n - 1] is the clip for n pops, so aClip needs entries for up to 7 pops; zero
            // pops goes straight to the end.
            gameAudioSource.clip = aClip[bubblepoped - 1];
            gameAudioSource.pitch = 1f;
            gameAudioSource.Play();
            Invoke("endGame4", aClip[bubblepoped - 1].length + 0.5f);
        }
        else
        {
            endGame4();
        }
    }

    private void endGame2()
    {
        gameAudioSource.Stop();
        CancelInvoke("endGame2");
        SoundManager.m_instance.ArabicNumberVoice(bubblepoped, 1f);
        Invoke("endGame4", 2f);
    }

    private void endGame3()
    {
        CancelInvoke("endGame3");
        gameAudioSource.Stop();
        gameAudioSource.clip = gameAudioClip[2];
        gameAudioSource.pitch = 1.4f;
        gameAudioSource.Play();
        Invoke("endGame4", gameAudioClip[2].length);
    }

    private void endGame4()
    {
        controller.s_instance.GameEndcondion();
    }
}
