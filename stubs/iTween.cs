// Stand-in for the iTween tweening library: MoveTo, ScaleTo and ScaleFrom with the keys the scripts
// pass (x, y, time, speed, islocal/local, path, movetopath, oncomplete). Each tween is a component on
// its object that moves linearly each frame from where the object is when it starts; when done it
// removes itself and sends oncomplete to the object, which need not have a receiver. A new tween of
// the same kind replaces the running one, and removing the component stops it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	Vector3? fixedEnd;
	Vector3[] nodes;
	float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, null); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, null); }

	/// <summary>Sets the given scale at once, then tweens back to the scale the object had.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		target.transform.localScale = Replace(scale, args);
		Launch(target, "scale", args, scale);
	}

	static void Launch(GameObject target, string kind, Hashtable args, Vector3? fixedEnd)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween running && running.kind == kind) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.fixedEnd = fixedEnd;
	}

	static Vector3 Replace(Vector3 v, Hashtable args)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		return v;
	}

	bool IsLocal { get { return kind == "scale" || Flag("islocal") || Flag("local"); } }

	bool Flag(string key) { return args.ContainsKey(key) && Convert.ToBoolean(args[key]); }

	Vector3 Value
	{
		get { return kind == "scale" ? transform.localScale : IsLocal ? transform.localPosition : transform.position; }
		set
		{
			if (kind == "scale") transform.localScale = value;
			else if (IsLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	/// <summary>Takes the start from where the object is when the tween starts, as iTween does.</summary>
	void Start()
	{
		Vector3 start = Value;
		if (args["path"] is Vector3[] path)
		{
			bool fromHere = !args.ContainsKey("movetopath") || Flag("movetopath");
			nodes = new Vector3[path.Length + (fromHere ? 1 : 0)];
			path.CopyTo(nodes, fromHere ? 1 : 0);
			if (fromHere) nodes[0] = start;
		}
		else nodes = new[] { start, fixedEnd ?? Replace(start, args) };
		if (args.ContainsKey("time")) duration = Convert.ToSingle(args["time"]);
		else if (args.ContainsKey("speed")) duration = Length(nodes.Length) / Convert.ToSingle(args["speed"]);
		else duration = 1f;
	}

	float Length(int count)
	{
		float length = 0f;
		for (int i = 1; i < count; i++) length += (nodes[i] - nodes[i - 1]).magnitude;
		return length;
	}

	Vector3 PointAt(float t)
	{
		float along = t * Length(nodes.Length);
		for (int i = 1; i < nodes.Length; i++)
		{
			float segment = (nodes[i] - nodes[i - 1]).magnitude;
			if (along <= segment && segment > 0f) return Vector3.Lerp(nodes[i - 1], nodes[i], along / segment);
			along -= segment;
		}
		return nodes[nodes.Length - 1];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
		Value = PointAt(t);
		if (t < 1f) return;
		Destroy(this);
		if (args["oncomplete"] is string message) Host.Send(gameObject, message);
	}
}
