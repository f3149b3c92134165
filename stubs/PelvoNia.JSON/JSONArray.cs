// Stand-in for PelvoNia.JSON.JSONArray: a JSON array of values, held as a Newtonsoft.Json array.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace PelvoNia.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		internal readonly JArray array;

		public JSONArray() : this(new JArray()) { }

		internal JSONArray(JArray array) { this.array = array; }

		public void Add(JSONValue value) { array.Add(value.token); }

		public IEnumerator<JSONValue> GetEnumerator()
		{
			foreach (JToken t in array)
				yield return new JSONValue(t);
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
