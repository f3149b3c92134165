// Stand-in for PelvoNia.JSON.JSONObject: a JSON object of named values, parsed and printed through Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelvoNia.JSON
{
	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		internal readonly JObject obj;

		public JSONObject() : this(new JObject()) { }

		internal JSONObject(JObject obj) { this.obj = obj; }

		public static JSONObject Parse(string text) => new JSONObject((JObject)JSONValue.Read(text));

		// A key added again replaces the earlier value.
		public void Add(string key, JSONValue value) { obj[key] = value.token; }

		public bool ContainsKey(string key) => obj.ContainsKey(key);

		public string GetString(string key) => (string)obj[key];

		public double GetNumber(string key) => (double)obj[key];

		public bool GetBoolean(string key) => (bool)obj[key];

		public JSONObject GetObject(string key) => obj[key] is JObject o ? new JSONObject(o) : null;

		public JSONArray GetArray(string key) => obj[key] is JArray a ? new JSONArray(a) : null;

		public override string ToString() => obj.ToString(Formatting.None);

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
		{
			foreach (JProperty p in obj.Properties())
				yield return new KeyValuePair<string, JSONValue>(p.Name, new JSONValue(p.Value));
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
