// Stand-in for FullSerializer.fsSerializer: turns objects into fsData and back through Newtonsoft.Json.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
	public class fsSerializer
	{
		// Public fields and properties; enums by name; loaded lists replace the defaults a constructor made.
		static readonly JsonSerializer json = JsonSerializer.Create(new JsonSerializerSettings
		{
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			Converters = { new StringEnumConverter() }
		});

		public fsResult TrySerialize(Type storageType, object instance, out fsData data)
		{
			try
			{
				data = new fsData(JToken.FromObject(instance, json));
				return fsResult.Success;
			}
			catch (Exception ex)
			{
				data = null;
				return new fsResult(ex.Message);
			}
		}

		public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
		{
			try
			{
				result = data.token.ToObject(storageType, json);
				return fsResult.Success;
			}
			catch (Exception ex)
			{
				return new fsResult(ex.Message);
			}
		}
	}
}
