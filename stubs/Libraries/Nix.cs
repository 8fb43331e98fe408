// Stands in for the maker's Nix helpers: percentages, number formatting and a JSON reader.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Nix.Maths
{
	public static class Utils
	{
		/// <summary>Where value lies between min (0) and max (100); 0 when max equals min.</summary>
		public static float getPercent(float max, float value, float min)
		{
			if (max == min)
			{
				return 0f;
			}
			return 100f * (value - min) / (max - min);
		}
	}
}

namespace Nix.Text
{
	public static class Utils
	{
		/// <summary>At least 4 digits, zero padded: 7 gives "0007".</summary>
		public static string int2String0000(int i)
		{
			return i.ToString("D4");
		}
	}
}

namespace Nix.Text.Json
{
	public static class MagmaJson
	{
		/// <summary>
		/// Objects become Dictionary&lt;string,object&gt;, arrays List&lt;object&gt;, numbers long (or double
		/// when not integral), plus string, bool and null. Returns null for text that is not JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return convert(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						dict[p.Name] = convert(p.Value);
					}
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
					{
						list.Add(convert(item));
					}
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
					{
						return l;
					}
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
