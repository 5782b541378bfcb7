// Stand-in for NGUI 2.x NGUITools (AddChild, colour codes) and Localization (no table: Get returns the key).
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

	public string Get(string key)
	{
		return key;
	}
}
