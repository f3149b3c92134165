// Stand-in for PelvoNia.JSON.JSONValue: one JSON value (string, number, boolean, object or array), held as a Newtonsoft.Json token.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelvoNia.JSON
{
	public class JSONValue
	{
		internal readonly JToken token;

		internal JSONValue(JToken token) { this.token = token; }

		public JSONObject Obj => new JSONObject((JObject)token);

		public static implicit operator JSONValue(string value) => new JSONValue(new JValue(value));
		public static implicit operator JSONValue(int value) => new JSONValue(new JValue(value));
		public static implicit operator JSONValue(bool value) => new JSONValue(new JValue(value));
		public static implicit operator JSONValue(JSONObject value) => new JSONValue(value.obj);
		public static implicit operator JSONValue(JSONArray value) => new JSONValue(value.array);

		// Date-like strings stay strings.
		internal static JToken Read(string text)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
			{
				return JToken.ReadFrom(reader);
			}
		}
	}
}
