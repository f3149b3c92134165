// Stand-in for FullSerializer.fsJsonParser: reads JSON text into fsData (throws on bad JSON).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
	public static class fsJsonParser
	{
		public static fsData Parse(string input)
		{
			// Dates stay strings until deserialization turns them into DateTime.
			using (JsonTextReader reader = new JsonTextReader(new StringReader(input)) { DateParseHandling = DateParseHandling.None })
			{
				return new fsData(JToken.ReadFrom(reader));
			}
		}
	}
}
