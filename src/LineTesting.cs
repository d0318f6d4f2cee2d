/*
 * Lets the player trace a line through numbered dots in order. A press on the current dot starts a
 * stroke, and the line's loose end follows the pointer while the button is held. Touching the next
 * dot pins that vertex and moves current and next on by one. Update drives CheckTouch and
 * DrawLine, which share index, run, current and next. Once the last dot is pinned, finish stops
 * all input handling.
 */
using UnityEngine;
using Vectrosity;

public class LineTesting : MonoBehaviour {
	public GameObject obj;
	public GameObject obj1;
	public string start = "1";
	public GameObject[] arrayOfPoints;
	public GameObject current;
	public GameObject next;
	public int index;
	public int target;
	public VectorLine myLine;
	public Vector3 abc;
	public bool run;
	public Material mat;
	public bool finish;
	public int size;
	public GameObject container;

	
	void Start () {
		size = container.transform.childCount;
		Vector3[] lpoints = new Vector3[size];
		for (int z = 0; z < size; z++) {
			lpoints[z] = Vector3.zero;
		}

		// The children of container must be named "1" to N, where N is the child count, and there
		// must be at least two of them so that next exists.
		arrayOfPoints = new GameObject[size  ];
		int arC = 1;
		for (int i = 0; i < size; i++) {
			arrayOfPoints[i] = container.transform.FindChild(arC.ToString()).gameObject;
			arC++;
		}
		current = arrayOfPoints [0];
		next = arrayOfPoints [1];

		// The line has one vertex per dot, and all vertices sit at the origin until pinned.
		// drawEnd = index+1 shows only the first segment.
		myLine = new VectorLine("MyLine", lpoints, mat, 15.0f, LineType.Continuous, Joins.Weld);
		myLine.drawEnd = index+1;
		Debug.Log (" max idex " );

		abc = myLine.points3[0];

		finish = false;
		run = false;
	}
	

	void Update(){
		if (finish == false) {
			foreach(Touch t in Input.touches){
				if (t.phase == TouchPhase.Ended) {
					
					myLine.drawEnd = index;
					
					myLine.Draw3D ();
					run = false;
				}
				
			}

			if (Input.GetMouseButton (0)) {
				
				CheckTouch (Input.mousePosition);
			}
			if (Input.GetMouseButton (0)) {
				
				if (run) {					
					DrawLine (Input.mousePosition);
				}
			}
			// Release trims drawEnd back to index, which hides the segment to the pointer, and
			// clears run so the stroke must restart on current.
			if (Input.GetMouseButtonUp (0)) {
				
				myLine.drawEnd = index;
				
				myLine.Draw3D ();
				run = false;
			}
		}
		
	}

	/// <summary>
	/// Tests the pointer against 2D colliders. With three dots, pinning dot 2 makes index 1 and
	/// next dot 3. Pinning dot 3 makes index 2, which is not below Length-1 = 2, so the whole line
	/// is drawn and finish is set.
	/// </summary>
	void CheckTouch(Vector3 pos){
		var worldPoint = Camera.main.ScreenToWorldPoint (pos);
		var touchStart = new Vector2 (worldPoint.x, worldPoint.y);
		Collider2D overlappedCollider = Physics2D.OverlapPoint(touchStart);

		if(overlappedCollider!=null){
			Debug.Log(overlappedCollider.transform.gameObject.name);
			if(run == false){
				if(overlappedCollider.transform.gameObject == current){
					
					myLine.points3[index] = new Vector3(current.transform.localPosition.x,current.transform.localPosition.y,-0.5f);
					run = true;		
				}
			}else{
				if(overlappedCollider.transform.gameObject == next){
					
					myLine.points3[index+1] = new Vector3(next.transform.localPosition.x,next.transform.localPosition.y,-0.5f);
					index ++;
					if(index < (arrayOfPoints.Length-1)){
						current = arrayOfPoints[index];
						next = arrayOfPoints[(index+1)];
					}else{
						myLine.drawEnd = index;
						
						myLine.Draw3D ();
						
						finish=true;
					}			
				}
			}			
		}
	}

	void DrawLine(Vector3 mousePos){
		
		var worldPoint = Camera.main.ScreenToWorldPoint (mousePos);
		
		var touchStart = new Vector2 (worldPoint.x, worldPoint.y);
		if(index < (arrayOfPoints.Length - 1))
		{
			// Moves the loose end to the pointer. CheckTouch may then pin next and advance index
			// before the line is drawn.
			myLine.points3[(index+1)] = new Vector3(touchStart.x,touchStart.y,-0.5f);
			
			CheckTouch(mousePos);
			myLine.drawEnd = index+1;
			myLine.Draw3D(); 
			
		}
	}
	void DrawLine(Vector2 mousePos){
		
		var worldPoint = Camera.main.ScreenToWorldPoint (mousePos);
		
		var touchStart = new Vector2 (worldPoint.x, worldPoint.y);
		if(index < (arrayOfPoints.Length - 1))
		{
			myLine.points3[(index+1)] = new Vector3(touchStart.x,touchStart.y,-0.5f);
			
			CheckTouch(mousePos);
			myLine.drawEnd = index+1;
			myLine.Draw3D(); 
			
		}
	}


}
