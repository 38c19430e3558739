// Stand-in for SimpleJSON, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		JsonNode node;

		JSONNode(JsonNode node) { this.node = node; }
		static JSONNode Wrap(JsonNode node) { return node == null ? null : new JSONNode(node); }
		public static JSONNode Parse(string text) { return Wrap(JsonNode.Parse(text)); }

		/// <summary>
		/// A missing key or index gives null here; SimpleJSON instead gives a placeholder node that
		/// compares equal to null.
		/// </summary>
		public JSONNode this[string key] { get { return node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? Wrap(v) : null; } }
		public JSONNode this[int index] { get { return node is JsonArray a && index >= 0 && index < a.Count ? Wrap(a[index]) : null; } }
		public int Count { get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; } }
		public IEnumerable<string> Keys { get { return node is JsonObject o ? o.Select(p => p.Key) : Enumerable.Empty<string>(); } }
		public JSONNode AsObject { get { return node is JsonObject ? this : null; } }
		public string Value { get { return node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString(); } }
		double Number { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; } }
		public float AsFloat { get { return (float)Number; } }
		public int AsInt { get { return (int)Number; } }
		public bool AsBool { get { return Value == "true" || Number != 0; } }

		public static implicit operator string(JSONNode n) { return n == null ? null : n.Value; }
		public override string ToString() { return node.ToJsonString(); }
	}
}
