// Stand-in for the JSON helper that ships with the Branch SDK, over System.Text.Json.
using System.Text.Json;
using UnityEngine;

public class JSON_Object
{
	JsonElement root;

	public JSON_Object(string text)
	{
		root = JsonDocument.Parse(text).RootElement;
	}

	/// A string value unquoted, any other value as its JSON text; null when the key is missing.
	public string getString(string key)
	{
		JsonElement value;
		if (!root.TryGetProperty(key, out value))
		{
			return null;
		}
		return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
	}

	public override string ToString()
	{
		return root.GetRawText();
	}
}
