// Replacement for JSONObject, which no registry serves: the fields are kept in a System.Text.Json
// object and written as compact JSON.
using System.Text.Json.Nodes;

public class JSONObject
{
	public enum Type { OBJECT }

	readonly JsonObject fields = new JsonObject();

	public JSONObject() { }
	public JSONObject(Type type) { }

	public void AddField(string name, string value) => fields[name] = value;
	public void AddField(string name, int value) => fields[name] = value;
	public override string ToString() => fields.ToJsonString();
}
