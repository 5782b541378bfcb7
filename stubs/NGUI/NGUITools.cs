// Stand-in for NGUI 2.x NGUITools (AddChild, colour codes) and Localization (the language file's texts by key).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject tChild = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (tChild != null && parent != null)
		{
			Transform tTrans = tChild.transform;
			tTrans.parent = parent.transform;
			tTrans.localPosition = Vector3.zero;
			tTrans.localRotation = Quaternion.identity;
			tTrans.localScale = Vector3.one;
			tChild.layer = parent.layer;
		}
		return tChild;
	}

	// "RRGGBB", upper case, as in label colour tags.
	public static string EncodeColor(Color c)
	{
		int tValue = (toByte(c.r) << 16) | (toByte(c.g) << 8) | toByte(c.b);
		return tValue.ToString("X6");
	}

	// Reads six hex digits at offset; anything not hex gives black.
	public static Color ParseColor(string text, int offset)
	{
		int tValue;
		int.TryParse(text.Substring(offset, 6), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out tValue);
		return new Color(((tValue >> 16) & 0xFF) / 255f, ((tValue >> 8) & 0xFF) / 255f, (tValue & 0xFF) / 255f);
	}

	static int toByte(float pValue)
	{
		return Mathf.RoundToInt(Mathf.Clamp01(pValue) * 255f);
	}
}

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "English";
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject tObject = new GameObject("Localization");
				DontDestroyOnLoad(tObject);
				mInstance = tObject.AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	// The language file, a text asset under Resources, read as NGUI reads it: "key = value" lines, "//" comments.
	void Awake()
	{
		TextAsset tAsset = Resources.Load(startingLanguage) as TextAsset;
		if (tAsset == null) { return; }
		foreach (string tLine in tAsset.text.Split('\n'))
		{
			if (tLine.StartsWith("//")) { continue; }
			string[] tSplit = tLine.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (tSplit.Length == 2) { mDictionary[tSplit[0].Trim()] = tSplit[1].Trim().Replace("\\n", "\n"); }
		}
	}

	// a key the file lacks comes back as itself
	public string Get(string key)
	{
		string tValue;
		return mDictionary.TryGetValue(key, out tValue) ? tValue : key;
	}
}
