// Stand-in for Parse.ParseQuery<T> (Parse Unity SDK): a query answered from the rows saved in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly Func<T, bool> match;

		internal ParseQuery(string className, Func<T, bool> match) { this.className = className; this.match = match; }

		// A missing key equals null.
		public ParseQuery<T> WhereEqualTo(string key, object value) => new ParseQuery<T>(className, o =>
		{
			object v;
			o.data.TryGetValue(key, out v);
			return match(o) && Equals(v, value);
		});

		public ParseQuery<T> Or(IEnumerable<ParseQuery<T>> queries)
		{
			List<ParseQuery<T>> list = queries.ToList();
			return new ParseQuery<T>(className, o => match(o) && list.Any(q => q.match(o)));
		}

		public Task<T> FirstOrDefaultAsync()
		{
			lock (ParseObject.saved)
			{
				return Task.FromResult(ParseObject.saved.OfType<T>().FirstOrDefault(o => o.className == className && match(o)));
			}
		}
	}
}
