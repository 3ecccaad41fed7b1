// Replacement for SimpleJSON, which no registry serves: the parsing is handed to System.Text.Json,
// and a missing key or index reads as an empty node.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
	}

	public class JSONNode
	{
		readonly JsonElement? element;

		public JSONNode(JsonElement? element)
		{
			this.element = element;
		}

		JsonValueKind Kind => element?.ValueKind ?? JsonValueKind.Undefined;

		public JSONNode this[string key] =>
			new JSONNode(Kind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement v) ? v : null);

		public JSONNode this[int index] =>
			new JSONNode(Kind == JsonValueKind.Array && index >= 0 && index < Count ? element.Value[index] : null);

		public int Count => Kind == JsonValueKind.Array ? element.Value.GetArrayLength() : Kind == JsonValueKind.Object ? element.Value.EnumerateObject().Count() : 0;

		public string Value => Kind switch
		{
			JsonValueKind.String => element.Value.GetString(),
			JsonValueKind.Undefined or JsonValueKind.Null => "",
			_ => element.Value.GetRawText()
		};

		double Number => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
		/// <summary>
		/// Non-boolean text counts as true here only if it is a non-zero number, so "yes" gives
		/// false. SimpleJSON makes any non-empty text true.
		/// </summary>
		public bool AsBool => bool.TryParse(Value, out bool b) ? b : Number != 0;
		public int AsInt => (int)Number;
		public float AsFloat => (float)Number;

		public static implicit operator string(JSONNode node) => node?.Value;
	}
}
