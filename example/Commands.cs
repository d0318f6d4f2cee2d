/*
 * Reads one typed command per call: the line is split on whitespace, and its first word picks the
 * action, while empty lines and lines starting with # do nothing. Pointer commands set the Host's
 * pointer position and press state and then advance one Step. The send, set, enable and disable
 * commands act on an object chosen by Find, and show prints object trees and VectorLine points
 * through Host.Output. A missing argument, an unparsable number or an unknown name is reported as
 * "bad command" and does not end the input loop.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using Vectrosity;

/// <summary>
/// The typed commands: the pointer, button presses (SendMessage), the inspector, and a look at the
/// screen. Each pointer command runs one frame.
/// </summary>
public static class Commands
{
	public static void Run(string line)
	{
		// A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
		// "down  10   20" gives the three words "down", "10" and "20".
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		try
		{
			switch (words[0])
			{
				case "wait": Host.Wait(Number(words[1])); break;
				// The pointer moves before the press is set, so the single Step sees the press
				// already at the new position.
				case "down": Host.Point(Number(words[1]), Number(words[2])); Host.Press(true); Host.Step(); break;
				case "move": Host.Point(Number(words[1]), Number(words[2])); Host.Step(); break;
				case "up": Host.Press(false); Host.Step(); break;
				// An optional fourth word is passed as the string argument; without one, the
				// message gets null.
				case "send": Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null); break;
				case "set": Set(Find(words[1]), words[2], words[3]); break;
				case "enable": Find(words[1]).SetActive(true); break;
				case "disable": Find(words[1]).SetActive(false); break;
				// Without a name, every root object is printed; with a name, only that object's
				// subtree.
				case "show": Show(words.Length > 1 ? Find(words[1]) : null); break;
				default: Host.Output("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// Too few words throw IndexOutOfRangeException, a bad number throws FormatException,
			// and Find and Set throw ArgumentException, so all of these land here.
			Host.Output("bad command: " + line + " (" + e.Message + ")");
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every machine locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The scene's object of that name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Host.Objects())
			if (go.name == name && (found == null || (go.activeInHierarchy && !found.activeInHierarchy))) found = go;
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	/// <summary>A public field of a component on the object, as the inspector sets it.</summary>
	static void Set(GameObject go, string fieldName, string value)
	{
		// This includes every component, Transform too, and the first one with a public field of
		// that name takes the value.
		foreach (Component script in go.GetComponents<Component>())
		{
			FieldInfo field = script.GetType().GetField(fieldName);
			if (field == null) continue;
			// The text is converted to the field's type, so "0.5" becomes a float for a float
			// field and "true" becomes a bool.
			field.SetValue(script, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		throw new ArgumentException("no field " + fieldName + " on " + go.name);
	}

	static void Show(GameObject root)
	{
		foreach (GameObject go in Host.Objects())
			if (root == null ? go.transform.parent == null : go == root) ShowTree(go, 0);
		foreach (VectorLine line in VectorLine.lines)
		{
			var text = new StringBuilder("line " + line.name + ":");
			foreach (Vector3 point in line.Drawn()) text.Append(" " + (Vector2)point);
			Host.Output(text.ToString());
		}
	}

	static void ShowTree(GameObject go, int depth)
	{
		// An inactive object is skipped along with its whole subtree.
		if (!go.activeInHierarchy) return;
		var text = new StringBuilder(new string(' ', depth * 2) + go.name + " at " + go.transform.position + " scale " + go.transform.localScale);
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		// Alpha is printed only below 1, with at most two decimals, so 0.5 prints as "alpha 0.5".
		if (sprite != null && sprite.sprite != null) text.Append(" sprite " + sprite.sprite.name + (sprite.color.a < 1f ? " alpha " + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture) : ""));
		if (go.GetComponent<TextMesh>() != null) text.Append(" text \"" + go.GetComponent<TextMesh>().text + "\"");
		if (go.GetComponent<tk2dTextMesh>() != null) text.Append(" text \"" + go.GetComponent<tk2dTextMesh>().text + "\"");
		if (go.GetComponent<Collider2D>() != null) text.Append(go.GetComponent<Collider2D>().enabled ? " collider2D" : " collider2D(off)");
		if (go.GetComponent<Collider>() != null) text.Append(go.GetComponent<Collider>().enabled ? " collider" : " collider(off)");
		Renderer renderer = go.GetComponent<Renderer>();
		// The count is printed only when the main texture is a Texture2D.
		if (renderer != null && renderer.material != null && renderer.material.mainTexture is Texture2D texture)
			text.Append(" texture " + Opaque(texture) + " opaque pixels");
		Host.Output(text.ToString());
		for (int i = 0; i < go.transform.childCount; i++) ShowTree(go.transform.GetChild(i).gameObject, depth + 1);
	}

	/// <summary>How many of the texture's pixels are more than half opaque.</summary>
	public static int Opaque(Texture2D texture)
	{
		int count = 0;
		// The alpha must be strictly above 0.5, so a pixel at exactly 0.5 is not counted.
		foreach (Color pixel in texture.GetPixels(0, 0, texture.width, texture.height)) if (pixel.a > 0.5f) count++;
		return count;
	}
}
