/*
 * Runs the counting tutorial: for each number from 1 to 10 it shows the numeral sprite, speaks it,
 * then reveals that many fish one at a time while speaking each count. OnEnable picks the numeral
 * sprite source from the GameFormat preference and schedules ChangeNumber. ChangeNumber clears the
 * old fish group and schedules image, which builds a new group through ChangeFish and starts the
 * repeating ChangeFish1 reveal. NextButtonPressed and backButtonPressed step TotalNumber and
 * restart that chain, and stepping back below 1 closes the tutorial. Every timed step uses Invoke
 * by method name, so renaming those methods silently breaks the schedule.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    private delegate Sprite SpriteDelegate(int num);

    private delegate void SoundDelegate(int num, float pitch);

    private GameObject number;

    private GameObject objs;

    public int no;

    public int fishNo;

    private bool run;

    /// <summary>
    /// Index of the next fish to reveal in the current group; image resets it to 1 and each
    /// ChangeFish1 tick advances it.
    /// </summary>
    public int fno;

    /// <summary>
    /// Number being taught, kept between 1 and 10 by the button handlers; it indexes both the
    /// numeral sprite and prefeb.
    /// </summary>
    public int TotalNumber;

    public GameObject nextButton;

    public GameObject backButton;

    /// <summary>
    /// Fish group prefabs indexed by TotalNumber, so index 10 must exist; each prefab's children
    /// must be named "1" up to its child count.
    /// </summary>
    public GameObject[] prefeb;

    public GameObject homeButton;

    public float pitch;

    private SpriteDelegate spriteDelegate;

    private SoundDelegate soundDelegate;

    private void OnEnable()
    {
        this.homeButton.SetActive(true);
        controller.s_instance.HideHomeButton(true);
        controller.s_instance.ChangeBackGround("sand");
        // Only the numeral sprites differ between formats; the voice and pitch are the same on
        // both branches.
        if (PlayerPrefs.GetInt("GameFormat") == 0)
        {
            this.spriteDelegate = controller.s_instance.GetEnglishNumber;
            this.soundDelegate = SoundManager.m_instance.ArabicNumberVoice;
            this.pitch = 1f;
        }
        else
        {
            this.spriteDelegate = controller.s_instance.GetIndianNumber;
            this.soundDelegate = SoundManager.m_instance.ArabicNumberVoice;
            this.pitch = 1f;
        }
        this.number = transform.FindChild("Number").gameObject;
        this.number.SetActive(false);
        this.fishNo = 0;
        this.no = 0;
        this.TotalNumber = 1;
        // TotalNumber starts at 1, so the first number shown after the one-second delay is 1.
        Invoke("ChangeNumber", 1f);
    }

    private void OnDisable()
    {
        // Two children means the Number child plus a fish group named "object" from ChangeFish.
        if (transform.childCount == 2)
        {
            Destroy(transform.FindChild("object").gameObject);
        }
        this.fishNo = 0;
        this.no = 0;
        CancelInvoke("ChangeNumber");
        CancelInvoke("image");
        CancelInvoke("ChangeFish1");
        if (this.backButton != null)
        {
            this.backButton.SetActive(false);
        }
        if (this.nextButton != null)
        {
            this.nextButton.SetActive(false);
        }

    }

    private void NextButtonPressed()
    {
        CancelInvoke("ChangeFish1");
        this.TotalNumber++;
        // 11 is one past the last number, so pressing Next on 10 only hides the button and leaves
        // the current group in place.
        if (this.TotalNumber != 11)
        {
            this.ChangeNumber();
        }
        else
        {
            this.nextButton.SetActive(false);
        }
    }

    private void backButtonPressed()
    {
        CancelInvoke("ChangeFish1");
        this.TotalNumber--;
        // Stepping back from 1 reaches 0 and ends the tutorial instead of showing a number.
        if (this.TotalNumber != 0)
        {
            this.ChangeNumber();
            if (this.TotalNumber == 1)
            {
                this.nextButton.SetActive(false);
            }
        }
        else
        {
            this.RunGameLoop();
            this.nextButton.SetActive(false);
        }
    }

    private void ChangeNumber()
    {
        this.nextButton.SetActive(false);
        this.backButton.SetActive(false);
        CancelInvoke("ChangeNumber");
        if (transform.childCount == 2)
        {
            Destroy(transform.FindChild("object").gameObject);
        }
        this.number.SetActive(false);
        // The sprite is set here because image reads its name back as the number to speak.
        this.number.GetComponent<SpriteRenderer>().sprite = this.spriteDelegate(this.TotalNumber);
        Color color = this.number.GetComponent<SpriteRenderer>().color;
        color.a = 0f;
        this.number.GetComponent<SpriteRenderer>().color = color;
        Invoke("image", 0.25f);
    }

    private void image()
    {
        this.number.SetActive(true);
        // The sprite's name must parse as an integer, or int.Parse throws and the fish reveal
        // never starts.
        this.soundDelegate(int.Parse(this.number.GetComponent<SpriteRenderer>().sprite.name), this.pitch);
        this.ChangeFish();
        this.fno = 1;
        if (this.TotalNumber == 0)
        {
            this.TotalNumber++;
            Invoke("ChangeNumber", 1f);
        }
        else
        {
            // The first fish appears 2.25 s after the numeral, then one every 0.8 s; for 3 the
            // ticks fall at 2.25, 3.05 and 3.85 s.
            InvokeRepeating("ChangeFish1", 2.25f, 0.8f);
        }
    }

    private void ChangeFish()
    {
        GameObject objectGroup = Instantiate(this.prefeb[this.TotalNumber]) as GameObject;
        objectGroup.transform.parent = transform;
        this.fishNo++;
        // fishNo ends equal to TotalNumber and selects this number's fish sprite from controller's
        // Fishes array.
        this.fishNo = this.TotalNumber;
        int childCount = objectGroup.transform.childCount;
        // Children are looked up by the names "1" to childCount, so every child must be named in
        // that sequence; each starts hidden until ChangeFish1 reveals it.
        for (int i = 1; i <= childCount; i++)
        {
            objectGroup.transform.FindChild(i.ToString()).GetComponent<SpriteRenderer>().sprite = controller.s_instance.Fishes[this.fishNo];
            objectGroup.transform.FindChild(i.ToString()).gameObject.SetActive(false);
        }
        // The fixed name is how ChangeFish1, ChangeNumber and OnDisable find the group again.
        objectGroup.name = "object";
    }

    private void ChangeFish1()
    {
        Debug.Log("Function name = ChangeFish1");
        this.objs = transform.FindChild("object").gameObject;
        this.objs.transform.localPosition = new Vector3(0, 0.14f, 0);
        this.objs.transform.FindChild(this.fno.ToString()).gameObject.SetActive(true);
        SoundManager.m_instance.ObjectsAppeared(1, 1f);
        this.soundDelegate(this.fno, this.pitch);
        // Next appears with the first object, so the child can skip ahead before counting ends;
        // not shown for 10, the last number.
        if (this.fno == 1 && this.TotalNumber != 10)
        {
            Debug.Log(" i am in number ");
            this.nextButton.SetActive(true);
        }
        if (this.TotalNumber != 10)
        {
            this.backButton.SetActive(true);
        }
        // The reveal stops once fno equals the numeral; for 4, the fourth tick shows child "4" and
        // cancels the repeat.
        if (this.number.GetComponent<SpriteRenderer>().sprite.name == this.fno.ToString())
        {
            CancelInvoke("ChangeFish1");
        }
        this.fno++;
    }

    private void RunGameLoop()
    {
        controller.s_instance.CloseTutorial();
    }
}
