/*
 * Holds a main JSON string plus named extra JSON strings, and round-trips the whole object through
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace DomainModel.Common
{
	public class JsonEntity
	{
		public string Json { get; set; }
		public Dictionary<string, string> AdditionalJsons { get; set; }

		public JsonEntity()
		{
			AdditionalJsons = new Dictionary<string, string>();
		}

		public JsonEntity(string json) : this()
		{
			Json = json;
		}

		public JsonEntity(string json, Dictionary<string, string> additionalJsons) : this(json)
		{
			if (additionalJsons == null)
			{
				return;
			}

			// Entries are copied into the instance's own dictionary, so later changes to the
			// caller's dictionary do not reach it. A null input leaves the dictionary empty.
			foreach (var pair in additionalJsons)
			{
				AdditionalJsons.Add(pair.Key, pair.Value);
			}
		}

		public static JsonEntity Deserialize(string json)
		{
			return JsonConvert.DeserializeObject<JsonEntity>(json);
		}

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}
	}
}
