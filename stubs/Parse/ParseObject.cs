// Stand-in for Parse.ParseObject (Parse Unity SDK): a backend row; saved rows are kept in memory for queries.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		internal static readonly List<ParseObject> saved = new List<ParseObject>();

		internal readonly string className;
		internal readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public ParseObject(string className) { this.className = className; }

		/// <summary>
		/// Only a setter here, while the indexer of the Parse ParseObject can also be read.
		/// </summary>
		public object this[string key] { set { data[key] = value; } }

		public bool ContainsKey(string key) => data.ContainsKey(key);

		public T Get<T>(string key) => (T)Convert.ChangeType(data[key], typeof(T));

		public Task SaveAsync()
		{
			lock (saved)
			{
				if (!saved.Contains(this)) saved.Add(this);
			}
			return Task.CompletedTask;
		}

		public static ParseQuery<ParseObject> GetQuery(string className) => new ParseQuery<ParseObject>(className, o => true);
	}
}
