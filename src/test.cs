/*
 * While the left mouse button is held, spawns a copy of colObj every frame under parent at the
 * pointer's world x and y, with local z -5 and material mat. OnDisable destroys all of parent's
 * children. Brush and PaintLine form a texture-painting path: PaintLine blends the pixels near a
 * segment using NearestPointStrict for distance and GaussFalloff for weight.
 */
using UnityEngine;

public class test: MonoBehaviour
{
    public float radius;
    public Vector2 dragStart;
    public Vector2 dragEnd;
    public Vector2 preDrag;
    public Texture2D baseTex;
	public GameObject plane;
	public GameObject colObj;
	public Material mat;
	public Color col;
	public GameObject  parent;
    public Color[] pixels;
    public bool clickfirst=false;
    public bool hideop=false;
    // Use this for initialization
    void Start()
    {
        baseTex = (Texture2D)plane.gameObject.GetComponent<Renderer>().material.mainTexture;
    }

    void OnDisable()
    {
        int count = parent.transform.childCount;
        // Destroy is deferred to the end of the frame, so the childCount read above stays valid
        // for every index.
        for(int i = count-1;i>=0; i--)
        {
         GameObject.Destroy(parent.transform.GetChild(i).gameObject);
        }
	}

    // Update is called once per frame
    void Update()
    {
       
        RaycastHit hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButton(0))
        {
            // Converts the pointer with this object's Camera, and the spawned copy's z is fixed at
            // -5 whatever the pointer depth.
            Vector3 wp = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			GameObject obj = Instantiate(colObj) as GameObject;
			obj.name = "cylinder";
			obj.transform.parent = parent.transform;
			obj.GetComponent<Renderer>().material = mat;
			obj.transform.localPosition = new Vector3( wp.x, wp.y,-5 );
        }
    }
    void Brush(Vector2 p1, Vector2 p2, Texture2D tex)
    {
        // A zero p2 is replaced by p1, so PaintLine paints a single round dab at p1.
        if (p2 == Vector2.zero)
            p2 = p1;
        PaintLine(p1, p2, 20f, Color.red, 2f, tex);
    }

    void DrawFilledCircle(int x0, int y0, int radius, Texture2D tex, Color col)
    {
        int x = radius;
        int y = 0;
        int xChange = 1 - (radius << 1);
        int yChange = 0;
        int radiusError = 0;
    }
    private Vector2 Normalize(Vector2 p)
    {
        // A zero-length input divides by zero and gives NaN components.
        float mag = p.magnitude;
        return p / mag;
    }

    private Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
    {
        Vector2 fullDirection = (lineEnd - lineStart);
        Vector2 lineDirection = Normalize(fullDirection);

        // Projection length of the point along the segment; lineDirection has unit length, so the
        // denominator is 1.
        float closestPoint = Vector2.Dot(point - lineStart, lineDirection) / Vector2.Dot(lineDirection, lineDirection);

        // clamp point inside the line 
        return lineStart + Mathf.Clamp(closestPoint, 0.0f, fullDirection.magnitude) * lineDirection;
    }


    private float GaussFalloff(float distance, float inRadius)
    {
        // Computes 360^-((d/r)^2.5 + 0.01), which is about 0.94 on the line and about 0.0026 at d
        // = r.
        return Mathf.Clamp01(Mathf.Pow(360.0f, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));
    }

    private void PaintLine(Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex)
    {
        Debug.Log(col);
        int brushDim = (int)rad * 2;
        float brushRadius = rad;

        // The box around the segment is grown by the radius and clamped to the texture; from
        // (10,10) to (50,10) with rad 20 gives x 0..70 and y 0..30.
        int minY = (int)Mathf.Clamp(Mathf.Min(from.y, to.y) - brushRadius, 0, tex.height);
        int minX = (int)Mathf.Clamp(Mathf.Min(from.x, to.x) - brushRadius, 0, tex.width);
        int maxY = (int)Mathf.Clamp(Mathf.Max(from.y, to.y) + brushRadius, 0, tex.height);
        int maxX = (int)Mathf.Clamp(Mathf.Max(from.x, to.x) + brushRadius, 0, tex.width);

        int width = maxX - minX;
        int height = maxY - minY;

        float radiusSqr = rad * rad;
        // The extra pixel of radius lets edge pixels within rad + 1 still receive the faded blend.
        float brushRadiusWithBorderSqr = (rad + 1) * (rad + 1);

        // The block comes back as one row-major array, hence the iy * width + ix index.
        Color[] texPixels = tex.GetPixels(minX, minY, width, height, 0);
        Vector2 texCenter = new Vector2(minX, minY);

        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                Vector2 pointInTexture = (new Vector2(ix, iy) + texCenter);
                // Distances are measured from pixel centres.
                Vector2 pointInTextureWithOffset = pointInTexture + new Vector2(0.5f, 0.5f);
                float distToLineSqr = (pointInTextureWithOffset - NearestPointStrict(from, to, pointInTextureWithOffset)).sqrMagnitude;
                if (distToLineSqr <= brushRadiusWithBorderSqr)
                {
                    // The blend target is the pixel's own colour with alpha forced to 0 when
                    // hideop is set and to 1 otherwise, so painting changes only transparency.
                    col = texPixels[iy * width + ix];
                    if (hideop)
                    {
                        col.a = 0f;
                    }
                    else 
                    {
                        col.a = 1f;
                    }
                    // With hardness 2, a pixel on the line gets weight about 1.89, which
                    // Color.Lerp clamps to 1, while a pixel at distance rad gets about 0.005.
                    distToLineSqr = GaussFalloff(Mathf.Sqrt(distToLineSqr), rad) * hardness;
                    if (distToLineSqr > 0)
                    {
                       texPixels[iy * width + ix] = Color.Lerp(texPixels[iy * width + ix], col, distToLineSqr);
                     }
                    else
                    {
                        texPixels[iy * width + ix] = texPixels[iy * width + ix];
                     }

                }
            }

        }



		// Writes the block back at its corner, and Apply uploads the changed pixels to the GPU.
		tex.SetPixels((int)texCenter.x, (int)texCenter.y,width,height, texPixels, 0);


        tex.Apply();

    }
}
