// Stand-in for the Vectrosity line library. It is a renderer, so nothing is drawn: each line keeps
// the array of points it was given and, at each Draw or Draw3D, what that draw put on screen. A draw
// updates the points from minDrawIndex to drawEnd (or maxDrawIndex, where set) and takes off the
// points past drawEnd; points at zero are not drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous }

	public enum Joins { Weld }

	public enum EndCap { Back, Mirror }

	public class VectorLine
	{
		/// <summary>The lines made and not destroyed, for the host to show.</summary>
		public static readonly List<VectorLine> lines = new List<VectorLine>();
		static readonly Dictionary<string, Texture2D> endCaps = new Dictionary<string, Texture2D>();

		public string name;
		public Vector3[] points3;
		public Vector2[] points2;
		public Material material;
		public float lineWidth;
		public int drawEnd, minDrawIndex, maxDrawIndex;
		public string endCap;
		readonly Vector3[] screen;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
			: this(name, points.Length, material, width) { points3 = points; }

		public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType, Joins joins)
			: this(name, points.Length, material, width) { points2 = points; }

		VectorLine(string name, int count, Material material, float width)
		{
			this.name = name;
			this.material = material;
			lineWidth = width;
			drawEnd = count - 1;
			screen = new Vector3[count];
			lines.Add(this);
		}

		public static void SetEndCap(string name, EndCap capType, Material material, Texture2D texture) { endCaps[name] = texture; }

		public static void Destroy(ref VectorLine line)
		{
			lines.Remove(line);
			line = null;
		}

		Vector3 Point(int i) { return points3 != null ? points3[i] : (Vector3)points2[i]; }

		public void ZeroPoints()
		{
			for (int i = 0; i < screen.Length; i++)
				if (points3 != null) points3[i] = Vector3.zero;
				else points2[i] = Vector2.zero;
		}

		public void Draw()
		{
			int last = maxDrawIndex > 0 ? System.Math.Min(maxDrawIndex, drawEnd) : drawEnd;
			for (int i = System.Math.Max(minDrawIndex, 0); i <= last && i < screen.Length; i++) screen[i] = Point(i);
			for (int i = System.Math.Max(drawEnd + 1, 0); i < screen.Length; i++) screen[i] = Vector3.zero;
		}

		public void Draw3D() { Draw(); }

		/// <summary>The points on screen after the last draw, in order.</summary>
		public List<Vector3> Drawn()
		{
			return new List<Vector3>(System.Array.FindAll(screen, p => p != Vector3.zero));
		}
	}
}
