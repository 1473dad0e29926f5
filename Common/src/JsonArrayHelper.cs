/*
 * Static Newtonsoft.Json helpers that turn a JSON array into a T[] and back; a null or empty input
 * string deserializes to null rather than to an empty array.
 */
using Newtonsoft.Json;

namespace Common
{
    public class JsonArrayHelper<T>
    {
        public T[] Values { get; set; }

        public static T[] Deserialize(string json)
        {
            return string.IsNullOrEmpty(json)
                ? null
                : JsonConvert.DeserializeObject<T[]>(json);
        }

        public static string Serialize(T[] values)
        {
            return JsonConvert.SerializeObject(values);
        }
    }
}
