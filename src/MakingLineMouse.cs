using UnityEngine;
using Vectrosity;


/// <summary>
/// The line is drawn in screen pixels, while the physics checks use the pointer's world position.
/// </summary>
public class MakingLineMouse : MonoBehaviour {

	public int maxPoints = 1000; // The maximum number of points in the line
	public float lineWidth = 4; // The width of the line's border
	public float minPixelMove = 5; // The minimum number of pixels that you must move the mouse before new points are added

	public GameObject[] arrayOfPoints;
	public GameObject current;
	public GameObject next;
	public int index;
	
	public GameObject container;
	public int size;

	public Material lineMaterial; // The material the Vector Line will use
	public bool useEndCap;
	public Texture2D capTex; // The texture to use for the end cap texture
	public Material capMaterial; // The material to use for both the line and end caps
	
	public Vector2[] linePoints; // An array of points that can potentially be used for a line
	public VectorLine line; // The Vector Line object that will be used
	public int lineIndex = 0; // The current index in the line's points array

	public Vector2 previousPosition;
	
	public int sqrMinPixelMove; // The effective minimum pixel move is the square root of this value
	
	public bool canDraw= false;

	public int lastindex=0;


	//We are setting the texture cap and material
	void Start(){
		
		if(useEndCap == true){
			VectorLine.SetEndCap("cap",EndCap.Back,capMaterial,capTex);
			lineMaterial= capMaterial;
		}
		
		linePoints = new Vector2[maxPoints];
		line = new VectorLine ("DrawnLine", linePoints, lineMaterial, lineWidth, LineType.Continuous, Joins.Weld);
		if(useEndCap == true){
			line.endCap = "cap";
		}
		// Squared threshold: 5 gives 25, so a 4 px move (16) adds no point and a 6 px move (36)
		// does. The int cast drops fractions.
		sqrMinPixelMove = (int)(minPixelMove * minPixelMove);

		size = container.transform.childCount;
		arrayOfPoints = new GameObject[size  ];
		int arC = 1;
		for (int i = 0; i < size; i++) {
			arrayOfPoints[i] = container.transform.FindChild(arC.ToString()).gameObject;
			arC++;
		}
		current = arrayOfPoints [0];
		next = arrayOfPoints [1];
		index = 0;
	}
	
	void Update () {
		// Get mouse position as mouse movement is only affected by the screen space
		
		Vector3 mouseToScreen = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 mousePos = new Vector2 (mouseToScreen.x, mouseToScreen.y);
		
		Vector2 curPosition = Input.mousePosition;
		
		// It's a lot easier if we handle the first point separately
		if(Input.GetMouseButtonDown (0))
		{
			
			// After a point has been reached, a new press resumes from that vertex instead of
			// clearing the line.
			if(lastindex > 0){
				lineIndex = lastindex;
				
				previousPosition = linePoints[lineIndex] = curPosition;
				
			}else{
				line.ZeroPoints();
				
				line.minDrawIndex=0;
				
				line.Draw();
				
				previousPosition = linePoints[0] = curPosition;
				lineIndex = 0;
			}			
			
			CheckTouch(mousePos);
		}
		
		else if(Input.GetMouseButton (0))
		{
			var dir = curPosition - previousPosition;
			
			// Only add a new point if sqrMagnitude (which is faster to calculate) is large enough
			if (dir.sqrMagnitude > sqrMinPixelMove && canDraw == true) 
			{
				
				
				if(!CheckingTheCollider(mousePos))
				{
					
					// CheckTouch runs before the vertex is added, so lastindex gets the vertex
					// before this frame's one.
					CheckTouch(mousePos);
					previousPosition = linePoints[++lineIndex] = curPosition;
					
					line.minDrawIndex = lineIndex - 1;
					
					line.maxDrawIndex = lineIndex;
					
					line.drawEnd = lineIndex;
					
					
					
					// Stops at maxPoints-1 so ++lineIndex never passes the array end; with 1000
					// points, vertex 999 is the last.
					if (lineIndex >= maxPoints-1) { 
						
						// If there are too many points, stop the mouse being held down
						canDraw = false; 
					}
					line.Draw ();
					
				}
				else
				{
					
					// The pointer is on the frame or a disallowed point, so drawing is trimmed
					// back to the last reached vertex and stops.
					line.minDrawIndex = lastindex-1;
					
					line.maxDrawIndex = lastindex;
					
					line.drawEnd = lastindex;
					
					
					canDraw= false;
					
					line.Draw
					();
					
				}
			}
			
		}
		if(Input.GetMouseButtonUp (0))
		{
			canDraw = false;
			
		}
		
	}

	void CheckTouch(Vector2 touchPos){
		
		Collider2D overlappedCollider = Physics2D.OverlapPoint(touchPos);
		if(overlappedCollider!=null){
			Debug.Log(overlappedCollider.transform.gameObject.name);
			Debug.Log("Local Postion of "+overlappedCollider.transform.gameObject.name+" = "+overlappedCollider.transform.localPosition);
			Debug.Log(" Postion of "+overlappedCollider.transform.gameObject.name+" = "+overlappedCollider.transform.position);
			if(canDraw == false){
				if(CheckingTheCollider(touchPos)==false)
				if(overlappedCollider.transform.gameObject == current){					
					canDraw = true;		
				}
			}else{
				if(overlappedCollider.transform.gameObject == next){					
					index ++;
					// Records the line vertex where this point was reached, so a later press can
					// resume from it.
					lastindex = lineIndex;

					if(index < (arrayOfPoints.Length-1)){
						current = arrayOfPoints[index];
						next = arrayOfPoints[(index+1)];
					}else{
						canDraw = false;
					}			
				}
			}			
		}
	}
	/// <summary>
	/// Collider names other than "Frame" must parse as integers, as must current's name, or
	/// int.Parse throws.
	/// </summary>
	bool CheckingTheCollider(Vector2 touchPos){
		Collider2D overlappedCollider = Physics2D.OverlapPoint(touchPos);
		if(overlappedCollider!=null){
			Debug.Log(overlappedCollider.transform.gameObject.name);
			if(overlappedCollider.transform.gameObject.name == "Frame")
				return true;

			
			var currentcollider = int.Parse(overlappedCollider.transform.gameObject.name);
			var currentPoint = int.Parse(current.name);
			// From point 1, points 2 to 4 are allowed and 5 and up block; after that, only
			// lower-numbered points block.
			if(currentPoint == 1)
			{
				
				if(currentcollider>currentPoint+3)
				{
					return true;
				}
				else
					return false;
			}
			else
				{
					
					if(currentcollider<currentPoint)
					{
						return true;
					}
					else
						return false;
				}
		}
		return false;

	}

}
