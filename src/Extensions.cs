/*
 * Extension helpers for sprites, UI buttons and panels, lists and arrays, XML attributes and
 * animation clips. Most are thin wrappers. The random helpers draw from the shared Utils.Random,
 * and Shuffle returns a shuffled copy that SelectRandomSubarray then slices.
 */
using UnityEngine;
using System.Xml;
using System.Linq;
using System.Collections.Generic;

public static class Extensions{
	/// <summary>
	/// Makes the longer side equal to size and keeps the aspect ratio; e.g. 200x100 with size 50
	/// gives 50x25. Equal sides take the else branch.
	/// </summary>
	public static void SetMaxSize(this SpriteBase sb, float size) {
		if (sb.width > sb.height) {
			sb.SetSize(size, sb.height / sb.width * size);
		}
		else {
			sb.SetSize(sb.width / sb.height * size, size);
		}
	}
	public static List<V> ToType<U, V>(this List<U> list) {
		List<V> res = new List<V>();
		foreach (var u in list) {
			// Casting through object unboxes or reference-casts each item, so an item that is not
			// a V throws InvalidCastException.
			res.Add((V)(System.Object)u);
		}
		return res;
	}

	public static void SetTex(this SpriteBase sb, Texture2D tex) {
		sb.SetTexture(tex);
		sb.SetUVs(new Rect(0, 0, 1, 1));
	}

	public static string AsString<T>(this List<T> lst) {
		if (lst == null) {
			return string.Empty;
		}
		string res = string.Empty;
		foreach (var t in lst) {
			// Joins items with commas and no spaces, and the trailing comma is trimmed below;
			// [1,2,3] gives "1,2,3" and an empty list gives an empty string.
			res += t.ToString() + ",";
		}
		if (res.Length > 0) {
			res = res.Substring(0, res.Length - 1);
		}
		return res;
	}

	public static void EnableButton(this UIButton btn, EZValueChangedDelegate func = null, string btnTitle = null)
	{
		btn.controlIsEnabled = true;
		btn.SetValueChangedDelegate(func);
		
		if (!string.IsNullOrEmpty(btnTitle))
		{
			btn.Text = btnTitle;
		}
	}
	
	public static void DisableButton(this UIButton btn)
	{
		btn.SetValueChangedDelegate(null);
		btn.controlIsEnabled = false;		
	}
		
	// Разделяет список на множество под списков размера count
	public static List<List<T>> Split<T>(this List<T> list, int count) {
		// count must be positive: with zero or less, Take returns nothing and the list never
		// shrinks. Otherwise the last chunk holds the remainder; e.g. 7 items with count 3 give
		// chunks of 3, 3 and 1.
		List<List<T>> res = new List<List<T>>();
		while (list.Count > 0) {
			List<T> tmp = list.Take(count).ToList();
			res.Add(tmp);
			list = list.Skip(count).ToList();
		}
		return res;
	}

    public static void SetCurves(this AnimationClip clip, System.Type type, string[] properties, AnimationCurve[] curves)
    {
        for (int i = 0; i < properties.Length; i++)
        {
            // curves needs at least as many entries as properties. The empty path binds each curve
            // to the clip's own GameObject.
            clip.SetCurve(string.Empty, type, properties[i], curves[i]);
        }
    }

	public static T GetRandomElement<T>(this T[] objects) 
	{
		return objects[Utils.Random.Next (0, objects.Length)];
	}

	public static T GetRandomElement<T>(this List<T> objects) 
	{
		return objects[Utils.Random.Next (0, objects.Count)];
	}

	public static UIPanel Panel(this MonoBehaviour mb)
	{
		return mb.GetComponent<UIPanel>();
	}

	public static void BringInForward(this UIPanel p) 
	{
		p.StartTransition("Bring In Forward");
	}

	public static void DismissForward(this UIPanel p) 
	{
		p.StartTransition("Dismiss Forward");
	}

    /* Extensions for Arrays */
    public static T[] Shuffle<T>(this T[] array)
    {
        T[] answer = new T[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            answer[i] = array[i];
        }

        // Fisher–Yates: each position from the end is swapped with a random position at or before
        // it, and only the copy is changed.
        for (var i = answer.Length - 1; i >= 1; --i)
        {
            var j = Utils.Random.Next(0, i + 1);
            var tmp = answer[j];
            answer[j] = answer[i];
            answer[i] = tmp;
        }

        return answer;
    }

    public static T[] SelectRandomSubarray<T>(this T[] array, int num)
    {
        // Returns min(num, Length) items; e.g. num 5 on a 3-element array gives all 3 in shuffled
        // order.
        T[] answer = new T[Mathf.Min(num, array.Length)];
        T[] shuffled = array.Shuffle();

        for (int i = 0; i < Mathf.Min(num, array.Length); i++)
        {
            answer[i] = shuffled[i];
        }

        return answer;
    }

	public static T GetRewardOfType<T>(this List<Reward> rewards, RewardType rType) {
		foreach (var r in rewards) {
			if (r.GetRewardType () == rType) {
				// The first reward whose type matches is cast to T; with no match the result is
				// default(T), which is null for reference types.
				return (T)(System.Object)r;
			}
		}
		return default(T);
	}

	/// <summary>
	/// These throw if the attribute is missing or cannot be parsed. int.Parse uses the current
	/// culture and float.Parse uses the invariant culture.
	/// </summary>
	public static int GetIntAttribute(this XmlNode node, string attrName) {
		return int.Parse(node.Attributes[attrName].Value);
	}
	public static string GetStringAttribute(this XmlNode node, string attrName) {
		return node.Attributes[attrName].Value;
	}
	public static float GetFloatAttribute(this XmlNode node, string attrName) {
		return float.Parse(node.Attributes[attrName].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

    public static void SetMaterialColorAlpha(this SpriteBase sprite, float alpha)
    {
        var currentColor = sprite.renderer.material.GetColor("_Color");
        sprite.renderer.material.SetColor("_Color", new Color(currentColor.r, currentColor.g, currentColor.b, alpha));
    }
}
