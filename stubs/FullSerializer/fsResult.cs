// Stand-in for FullSerializer.fsResult: success or the failure message of a (de)serialization.
using System;

namespace FullSerializer
{
	public struct fsResult
	{
		readonly string error;

		internal fsResult(string error) { this.error = error; }

		public static readonly fsResult Success = new fsResult(null);

		public void AssertSuccess()
		{
			if (error != null) throw new Exception(error);
		}
	}
}
