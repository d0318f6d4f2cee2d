/*
 * Runs dot-to-dot tracing on a Vectrosity line, testing dots with 3D raycasts from the camera and
 * also painting onto a texture. Each touched dot moves the cherry marker onto it. A ray cast
 * forward from the marker onto an object named Plane gives a texel, stored as preDrag for the
 * current dot and dragEnd for the next dot. Reaching the next dot calls Brush. PaintLine then
 * blends the pixels near that texel segment, using NearestPointStrict for distance and
 * GaussFalloff for weight.
 */
using UnityEngine;
using Vectrosity;

public class Sketch : MonoBehaviour {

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
	public string start = "1";
	public int size;
	public Texture2D st;
	public Texture2D end;
	public Material lineMaterial; 
	public GameObject cherry;
	public bool hideop;
	public Vector2 dragEnd;
	public Vector2 preDrag;
	public GameObject container;
	

	void Start () {
		Debug.Log ("Number of child =" +(container.transform.childCount-2));

		// Two of container's children are not dots. The dots must be named "1" onward and are
		// looked up by name across the whole scene.
		size = container.transform.childCount-2;
		Vector3[] lpoints = new Vector3[container.transform.childCount-2];
		for (int z = 0; z < size; z++) {
			lpoints[z] = Vector3.zero;
		}
		arrayOfPoints = new GameObject[size  ];
		int arC = 1;
		for(int i=0 ; i<size ; i++)
		{
			arrayOfPoints[i] = GameObject.Find(arC.ToString());
			arC++;
		}
		current = arrayOfPoints [0];
		next = arrayOfPoints [1];
		VectorLine.SetEndCap ("RoundedEnd", EndCap.Back, mat, st);

		myLine = new VectorLine("MyLine", lpoints, mat, 15.0f, LineType.Continuous, Joins.Weld);
		myLine.drawEnd = index+1;
		Debug.Log (" max idex " );

		myLine.endCap = "RoundedEnd";

		abc = myLine.points3[0];
		cherry.transform.localPosition = current.transform.localPosition;

		finish = false;
		run = false;
	}
	
	// Update is called once per frame
	void Update () {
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
			// DrawLine runs whenever the button is held, not only after a stroke has started, so
			// the loose end follows the pointer before current is touched.
			if (Input.GetMouseButton (0)) {
				
					DrawLine (Input.mousePosition);
				
			}
			if (Input.GetMouseButtonUp (0)) {
				
				myLine.drawEnd = index;
				
				myLine.Draw3D ();
				run = false;
			}
		}
		
	}
	void CheckTouch(Vector3 pos){
		var worldPoint = Camera.main.ScreenToWorldPoint (pos);
		var touchStart = new Vector2 (worldPoint.x, worldPoint.y);
		RaycastHit hit;

		RaycastHit hit1;
		Collider2D overlappedCollider = Physics2D.OverlapPoint(touchStart);
		Ray r = Camera.main.ScreenPointToRay (pos);
		Ray r1 = Camera.main.ScreenPointToRay (pos);
		if (Physics.Raycast (r, out hit)) {
						Debug.Log (hit.transform.gameObject.name);
			if (hit.transform.gameObject == current) {
				
				myLine.points3 [index] = new Vector3 (current.transform.localPosition.x, current.transform.localPosition.y, -0.5f);
				cherry.transform.localPosition = current.transform.localPosition;
				// Casts from the marker along +z for up to 200 units. textureCoord is filled in
				// only for a MeshCollider, and it is scaled from 0..1 to pixels: (0.25, 0.5) on a
				// 512×256 texture gives (128, 128).
				if (Physics.Raycast (cherry.transform.localPosition, Vector3.forward, out hit1, 200) && hit1.transform.gameObject.name == "Plane") {
					Debug.Log ("plane hit ");
					Texture2D tex = hit1.collider.gameObject.GetComponent<Renderer> ().material.mainTexture as Texture2D;
					Vector2 pixelUV = hit1.textureCoord;
					pixelUV.x *= tex.width;
					pixelUV.y *= tex.height;
					preDrag = pixelUV;
				}
				run = true;
			
			}else if (hit.transform.gameObject == next) {
				
				myLine.points3 [index + 1] = new Vector3 (next.transform.localPosition.x, next.transform.localPosition.y, -0.5f);
				cherry.transform.localPosition = next.transform.localPosition;
				if (Physics.Raycast (cherry.transform.localPosition, Vector3.forward, out hit1, 200) && hit1.transform.gameObject.name == "Plane") {
					Debug.Log ("plane hit ");
					Texture2D tex = hit1.collider.gameObject.GetComponent<Renderer> ().material.mainTexture as Texture2D;
					Vector2 pixelUV = hit1.textureCoord;
					pixelUV.x *= tex.width;
					pixelUV.y *= tex.height;
					dragEnd = pixelUV;
					
					Brush (dragEnd, preDrag, tex);
				}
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
	
	void DrawLine(Vector3 mousePos){
		
		var worldPoint = Camera.main.ScreenToWorldPoint (mousePos);
		
		var touchStart = new Vector2 (worldPoint.x, worldPoint.y);
		if(index < (arrayOfPoints.Length - 1))	{
			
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
	void Brush(Vector2 p1, Vector2 p2, Texture2D tex){
		// A preDrag still at zero means no start texel was recorded, so a single spot is painted
		// at p1. The colour is only logged by PaintLine.
		if (p2 == Vector2.zero)
			p2 = p1;
		PaintLine (p1, p2, 30, Color.red, 1, tex);
	}
	Vector2 Normalize(Vector2 p) {
		float m = p.magnitude;
		return p / m;
	}
	
	/// <summary>
	/// Projects point onto the segment and clamps the result to its ends. Because dir is unit
	/// length, the divisor is 1. For segment (0,0)–(10,0) and point (15,3), signedLen is 15,
	/// clamped to 10, giving (10,0). A zero-length segment returns lineStart before Normalize would
	/// divide by zero.
	/// </summary>
	Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point) {
		Vector2 lineDir = lineEnd - lineStart;
		if (lineDir == Vector2.zero)
			return lineStart;
		Vector2 dir = Normalize(lineDir);
		//This is the signed length of the projection of (point-lineStart) to the unit vector dir
		float signedLen = Vector2.Dot(point - lineStart, dir) / Vector2.Dot(dir, dir);
		//Clamping the point to the end points of the segment and finding the resulting vector
		return lineStart + Mathf.Clamp(signedLen, 0.0f, lineDir.magnitude) * dir;
	}
	
	/// <summary>
	/// Weight is 360^-((d/r)^2.5 + 0.01), which is about 0.94 at the centre and about 0.003 at d =
	/// r.
	/// </summary>
	float GaussFalloff (float distance, float inRadius) {
		return Mathf.Clamp01 (Mathf.Pow (360, -Mathf.Pow (distance / inRadius, 2.5f) - 0.01f));
	}
	
	void PaintLine(Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex) {
		Debug.Log (col);
		int rSquared = (int)rad*2;
		float radius = rad;
		// x0 and x1 bound rows from the y values, and y0 and y1 bound columns from the x values,
		// each padded by the radius and clamped to the texture. For from (100,50), to (200,80) and
		// rad 30, that gives rows 20–110 and columns 70–230, so h = 90 and w = 160.
		int x0 = (int)Mathf.Clamp(Mathf.Min(from.y, to.y)-radius, 0.0f , tex.height);
		int y0 = (int)Mathf.Clamp(Mathf.Min(from.x, to.x)-radius, 0.0f , tex.width );
		int x1 = (int)Mathf.Clamp(Mathf.Max(from.y, to.y)+radius, 0.0f , tex.height);
		int y1 = (int)Mathf.Clamp(Mathf.Max(from.x, to.x)+radius, 0.0f , tex.width );

		int w = y1 - y0;
		int h = x1 - x0;
		float r2 = rad * rad;
		float r1 = (rad + 1) * (rad + 1);
		Color[] cols = tex.GetPixels(y0, x0, w, h);
		Vector2 offset = new Vector2 (y0,x0);
		for (int i = 0; i < h; ++i) {
			for (int j = 0; j < w; ++j) {
				Vector2 p = new Vector2(j, i)+offset;
				Vector2 ct = p + new Vector2 (0.5f, 0.5f);
				float dSquared = (ct - NearestPointStrict (from, to, ct)).sqrMagnitude;
				// Pixels more than rad+1 from the segment (31 px for rad 30) are left unchanged.
				if (dSquared > r1)
					continue;
				// The blend target is the pixel's own colour with alpha set by hideop, so only
				// alpha moves, weighted by the falloff times hardness.
				Color Main_Color = cols[(i * w) + j];
				if(hideop == true){
					Main_Color.a = 0;
				}else{
							Main_Color.a = 1;
						}
				
				dSquared = GaussFalloff (Mathf.Sqrt (dSquared), rad) * hardness;
				
					cols [(i * w) + j] = dSquared > 0 ? Color.Lerp (cols [(i * w) + j], Main_Color, dSquared) : cols [(i * w) + j];
			}
		}
		// Writes the block back at its corner, and Apply uploads the change to the GPU.
		tex.SetPixels ((int)offset.x, (int)offset.y, w, h, cols);
		tex.Apply ();
	}
}
