// Stand-in for the MiniJSON parser, which no registry serves: hands on to System.Text.Json and gives
// List<object>, Dictionary<string, object>, string, long for whole numbers, double, bool or null.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using(JsonDocument doc = JsonDocument.Parse(json))
				return Convert(doc.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch(e.ValueKind)
			{
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach(JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach(JsonProperty p in e.EnumerateObject())
						dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return e.GetBoolean();
				default:
					return null;
			}
		}
	}
}
