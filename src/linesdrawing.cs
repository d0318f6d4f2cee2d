/*
 * Lets the player drag the pointer through numbered child dots of a container to draw a closed
 * path as a Vectrosity line. OnEnable collects the dots by name and builds the line. Update passes
 * held-pointer positions to CheckTouch, which anchors on or advances past dots, and to DrawLine,
 * which stretches the free end of the line to the pointer. These methods share index, current,
 * next, run and finish: run is true while a drag is live, and finish stops all input once the path
 * returns to dot "1". Releasing the pointer trims the line back to the dots already reached.
 */
using UnityEngine;
using Vectrosity;


public class linesdrawing : MonoBehaviour
{
    /// <summary>
    /// Dots in visiting order; the last slot repeats the first so the path closes back on dot "1".
    /// </summary>
    public GameObject[] arrayOfPoints;
    public GameObject current;
    public GameObject next;
    /// <summary>
    /// Index of the last dot reached; while run is true, points3[index] is fixed and points3[index
    /// + 1] is the moving end.
    /// </summary>
    public int index=0;
    public VectorLine myLine;
    public bool run=false;
    public Material mat;
    public float widthOfLine;
    public bool finish=false;
    public string start = "1";
    public int size;
    public float ScalingFactor;
    public GameObject container;
    public Material lineMaterial;
	public bool useEndCap = false;
	public Texture2D capTex;
	public Material capMaterial;

    /// <summary>
    /// Reference transforms whose horizontal screen-space distance sets the line width.
    /// </summary>
    public Transform a, b;
    void OnEnable()
    {
        var screenA = GetComponent<Camera>().WorldToScreenPoint(a.position);
        var screenB = GetComponent<Camera>().WorldToScreenPoint(b.position);
        // Width in pixels, for example a at screen x 100 and b at x 140 gives 38.
        widthOfLine = Mathf.Abs(screenA.x - screenB.x) - 2;

        // One extra slot lets the path return to its start, so three children give size 4.
        size = container.transform.childCount + 1;
        Debug.Log("child count = " + size);
        Vector3[] children = new Vector3[size];
        for (int x = 0; x < size; x++)
        {
            children[x] = Vector3.zero;
        }
        arrayOfPoints = new GameObject[size];
        int num = 1;
        for (int y = 0; y < size-1; y++)
        {

            // Children must be named "1" up to childCount; a missing name makes FindChild return
            // null and the .gameObject access throw.
            arrayOfPoints[y] = container.transform.FindChild(num.ToString()).gameObject;
            num++;
        }
        // With children "1", "2" and "3" the array becomes [1, 2, 3, 1].
        arrayOfPoints[size - 1] = arrayOfPoints[0];
        current = arrayOfPoints[0];
        next = arrayOfPoints[1];

        if (useEndCap)
        {
            VectorLine.SetEndCap("cap", EndCap.Mirror, capMaterial,
               capTex);
            lineMaterial = capMaterial;
        }


        // All points start at the origin, and drawEnd keeps only the reached part visible.
        myLine = new VectorLine("myLine", children, mat, widthOfLine, LineType.Continuous, Joins.Weld);
        if (useEndCap)
        {
            myLine.endCap = "cap";
        }
        // With index 0, only points 0 and 1 are drawn until the first dot is anchored.
        myLine.drawEnd = index + 1;
        Debug.Log(" max idex " );
        finish = false;
        run = false;
        
    }
    void OnDisable()
    {
        // Releases the line and resets index, so enabling again rebuilds the path from dot "1".
        arrayOfPoints = null;
        VectorLine.Destroy(ref myLine);
        index = 0;
    }

    void Update()
    {
        if (!finish)
        {
            // On touch release or mouse-up, the line is cut back to the last reached dot, dropping
            // the free end, and the drag must restart from current.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended)
                {
                    myLine.drawEnd = index;
                    myLine.Draw3D();
                    run = false;
                }
            }
            // CheckTouch runs before DrawLine so that a hit on next advances current first;
            // otherwise, with current "1", the pointer over dot "2" would make CheckingTheCollider
            // return true and end the drag.
            if (Input.GetMouseButton(0))
            {
                CheckTouch(Input.mousePosition);
            }
            if (Input.GetMouseButton(0) && run)
            {
                DrawLine(Input.mousePosition);
            }
            if (Input.GetMouseButtonUp(0))
            {
                myLine.drawEnd = index;
                myLine.Draw3D();
                run = false;
            }
        }

    }
    void CheckTouch(Vector3 pos)
    {
        // Finds the dot under the pointer in Camera.main world space using Physics2D.OverlapPoint.
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPos);
        if (hit)
        {
            Debug.Log(hit.transform.gameObject.name);
            Debug.Log("Local Postion of " + hit.transform.gameObject.name + " = " + hit.transform.localPosition);
            Debug.Log( " Postion of " + hit.transform.gameObject.name + " = " + hit.transform.position);
            if (!run)
            {
				// A drag can only begin on current, whose centre becomes the fixed start of the
				// next segment.
				if (!CheckingTheCollider(touchPos) && hit.transform.gameObject == current)
				{
					myLine.points3[index] = new Vector3(current.transform.position.x, current.transform.position.y, -0.5f);
					run = true;
				}
            }
            else
            {
                // Snaps the moving end onto next, then advances; with [1, 2, 3, 1], going from
                // index 2 to 3 reaches the repeated dot "1" and finishes.
                if (hit.transform.gameObject == next)
                {
                    int prevIndex = index + 1;
                    myLine.points3[prevIndex] = new Vector3(next.transform.position.x, next.transform.position.y, -0.5f);
                    index++;
                    if (index < arrayOfPoints.Length - 1)
                    {
                        current = arrayOfPoints[index];
                        int ind = index + 1;
                        next = arrayOfPoints[ind];
                    }
                    else
                    {
                        // The last point goes on the closing dot, and Update ignores input from
                        // then on because finish is set.
                        myLine.points3[index] = new Vector3(next.transform.position.x, next.transform.position.y, -0.5f);
                        myLine.drawEnd = index;
                        myLine.Draw3D();
                        finish = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the free end to the pointer and redraws through index + 1, where index is read after
    /// CheckTouch may have advanced it; being over a blocked collider ends the drag instead.
    /// </summary>
    void DrawLine(Vector3 mousePos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(mousePos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        if (!CheckingTheCollider(touchPos))
        {
            if (index < arrayOfPoints.Length - 1)
            {

                myLine.points3[index + 1] = new Vector3(touchPos.x, touchPos.y, -0.5f);
                CheckTouch(mousePos);
                myLine.drawEnd = index + 1;
                myLine.Draw3D();
            }
        }
        else 
        {
            run = false;
        }
    }

    /// <summary>
    /// Same steps as the Vector3 overload; the Vector2 converts to a Vector3 with z 0 for
    /// ScreenToWorldPoint.
    /// </summary>
    void DrawLine(Vector2 mousePos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(mousePos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        if (!CheckingTheCollider(touchPos))
        {
            if (index < arrayOfPoints.Length - 1)
            {

                myLine.points3[index + 1] = new Vector3(touchPos.x, touchPos.y, -0.5f);
                CheckTouch(mousePos);
                myLine.drawEnd = index + 1;
                myLine.Draw3D();
            }
        }
        else 
        {
            run = false;
        }
    }
   
    /// <summary>
    /// Returns true when the point is over a collider the drag may not cross: the object named
    /// "Frame", or a dot out of order. Any other collider there must have an integer name, because
    /// int.Parse throws otherwise.
    /// </summary>
    bool  CheckingTheCollider(Vector2 touchPos)
    {
        Collider2D hit2 = Physics2D.OverlapPoint(touchPos);
        if (hit2)
        {
			if (hit2.transform.gameObject.name == "Frame")
			{
				return true;
			}

            int idForHit = int.Parse(hit2.transform.gameObject.name);
            int idForCurrent = int.Parse(current.name);
            // From dot "1", any higher dot blocks. From dot "3", dots "1" and "2" block, while "3"
            // and above pass.
            if (idForCurrent == 1)
            {
                if (idForHit > idForCurrent)
                {
                    return true;
                }
                else {
                    return false;
                }
            }
            else 
            {
                if (idForHit < idForCurrent)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else 
        {
            return false;
        }

    }
}
