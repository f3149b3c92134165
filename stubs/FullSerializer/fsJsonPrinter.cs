// Stand-in for FullSerializer.fsJsonPrinter: writes fsData as JSON text.
using Newtonsoft.Json;

namespace FullSerializer
{
	public static class fsJsonPrinter
	{
		public static string CompressedJson(fsData data) => data.token.ToString(Formatting.None);
	}
}
