// Stands in for the JSON type of the game's protocol (JSONObject): real parsing (System.Text.Json) and compact printing, with the members src calls.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	// Array items, or an object's values in field order (keys holds their names).
	public ArrayList list = new ArrayList();
	private List<string> keys = new List<string>();
	private string s;
	private long whole;
	private double real;
	private bool isWhole;
	private bool b;

	public JSONObject() { }

	public JSONObject(Type pType) { type = pType; }

	public JSONObject(long pValue)
	{
		type = Type.NUMBER;
		whole = pValue;
		isWhole = true;
	}

	// Fills this object from JSON text; text that does not parse leaves it NULL.
	public void ParseJson(string pText)
	{
		type = Type.NULL;
		list.Clear();
		keys.Clear();
		if (pText == null)
		{
			return;
		}
		try
		{
			JsonDocumentOptions tOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument tDoc = JsonDocument.Parse(pText.TrimStart('\uFEFF'), tOptions))
			{
				fill(tDoc.RootElement);
			}
		}
		catch (JsonException e)
		{
			UnityEngine.Debug.LogWarning("JSONObject.ParseJson: " + e.Message);
		}
	}

	private void fill(JsonElement pElement)
	{
		switch (pElement.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty tProperty in pElement.EnumerateObject())
			{
				keys.Add(tProperty.Name);
				list.Add(from(tProperty.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement tItem in pElement.EnumerateArray())
			{
				list.Add(from(tItem));
			}
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			s = pElement.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			isWhole = pElement.TryGetInt64(out whole);
			if (!isWhole)
			{
				real = pElement.GetDouble();
			}
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			b = pElement.ValueKind == JsonValueKind.True;
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	private static JSONObject from(JsonElement pElement)
	{
		JSONObject tObject = new JSONObject();
		tObject.fill(pElement);
		return tObject;
	}

	public void AddField(string pName, int pValue)
	{
		AddField(pName, new JSONObject((long)pValue));
	}

	public void AddField(string pName, long pValue)
	{
		AddField(pName, new JSONObject(pValue));
	}

	public void AddField(string pName, string pValue)
	{
		JSONObject tObject = new JSONObject(pValue == null ? Type.NULL : Type.STRING);
		tObject.s = pValue;
		AddField(pName, tObject);
	}

	public void AddField(string pName, JSONObject pValue)
	{
		if (type == Type.NULL)
		{
			type = Type.OBJECT;
		}
		keys.Add(pName);
		list.Add(pValue ?? new JSONObject());
	}

	// Appends an item to an array.
	public void Add(JSONObject pValue)
	{
		if (type == Type.NULL)
		{
			type = Type.ARRAY;
		}
		list.Add(pValue ?? new JSONObject());
	}

	// The field's value, or null when this object has no such field.
	public JSONObject GetField(string pName)
	{
		int tIndex = type == Type.OBJECT ? keys.IndexOf(pName) : -1;
		return tIndex < 0 ? null : (JSONObject)list[tIndex];
	}

	// The field's value, or, when it is missing, a new empty value of pType (empty list, 0, "").
	public JSONObject GetField(string pName, Type pType)
	{
		return GetField(pName) ?? new JSONObject(pType);
	}

	public JSONObject this[int pIndex] { get { return (JSONObject)list[pIndex]; } }

	private JSONObject field(string pName) { return GetField(pName) ?? new JSONObject(); }

	// Missing fields read as 0 / "": numbers given as strings are parsed, true/false read as 1/0.
	public int getInt(string pName) { return field(pName).getInt(); }
	public long getLong(string pName) { return field(pName).getLong(); }
	public float getFloat(string pName) { return (float)field(pName).getDouble(); }
	public string getStr(string pName) { return field(pName).getStr(); }

	public int getInt() { return (int)getLong(); }

	public long getLong()
	{
		if (type == Type.NUMBER)
		{
			return isWhole ? whole : (long)real;
		}
		if (type == Type.STRING)
		{
			long tLong;
			if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out tLong))
			{
				return tLong;
			}
		}
		return (long)getDouble();
	}

	private double getDouble()
	{
		double tDouble;
		switch (type)
		{
		case Type.NUMBER:
			return isWhole ? whole : real;
		case Type.BOOL:
			return b ? 1 : 0;
		case Type.STRING:
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out tDouble) ? tDouble : 0;
		default:
			return 0;
		}
	}

	// A string's text; numbers, booleans, objects and arrays as their JSON text; NULL as "".
	public string getStr()
	{
		if (type == Type.STRING)
		{
			return s;
		}
		return type == Type.NULL ? string.Empty : print();
	}

	public string str { get { return getStr(); } }
	public int n { get { return getInt(); } }

	// Compact JSON text, fields in the order they were added or parsed.
	public string print()
	{
		StringBuilder tBuilder = new StringBuilder();
		write(tBuilder);
		return tBuilder.ToString();
	}

	public override string ToString() { return print(); }

	private void write(StringBuilder pBuilder)
	{
		switch (type)
		{
		case Type.STRING:
			writeString(pBuilder, s);
			break;
		case Type.NUMBER:
			pBuilder.Append(isWhole ? whole.ToString(CultureInfo.InvariantCulture) : real.ToString("R", CultureInfo.InvariantCulture));
			break;
		case Type.BOOL:
			pBuilder.Append(b ? "true" : "false");
			break;
		case Type.OBJECT:
		case Type.ARRAY:
			bool tIsObject = type == Type.OBJECT;
			pBuilder.Append(tIsObject ? '{' : '[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
				{
					pBuilder.Append(',');
				}
				if (tIsObject)
				{
					writeString(pBuilder, keys[i]);
					pBuilder.Append(':');
				}
				((JSONObject)list[i]).write(pBuilder);
			}
			pBuilder.Append(tIsObject ? '}' : ']');
			break;
		default:
			pBuilder.Append("null");
			break;
		}
	}

	private static void writeString(StringBuilder pBuilder, string pText)
	{
		pBuilder.Append('"');
		foreach (char c in pText)
		{
			switch (c)
			{
			case '"': pBuilder.Append("\\\""); break;
			case '\\': pBuilder.Append("\\\\"); break;
			case '\n': pBuilder.Append("\\n"); break;
			case '\r': pBuilder.Append("\\r"); break;
			case '\t': pBuilder.Append("\\t"); break;
			case '\b': pBuilder.Append("\\b"); break;
			case '\f': pBuilder.Append("\\f"); break;
			default:
				if (c < ' ')
				{
					pBuilder.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					pBuilder.Append(c);
				}
				break;
			}
		}
		pBuilder.Append('"');
	}
}
