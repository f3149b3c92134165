// Stand-in for FullSerializer.fsData: a JSON tree, held as a Newtonsoft.Json token.
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
	public sealed class fsData
	{
		internal readonly JToken token;

		internal fsData(JToken token) { this.token = token; }
	}
}
