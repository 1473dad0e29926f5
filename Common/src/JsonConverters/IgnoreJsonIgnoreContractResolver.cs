using Common.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace JsonConverters;

/// <summary>
/// Contract resolver that serializes members marked with <see cref="JsonForceAttribute"/>,
/// even when they would otherwise be ignored.
/// </summary>
public class IgnoreJsonIgnoreContractResolver : DefaultContractResolver
{
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        JsonProperty property = base.CreateProperty(member, memberSerialization);

        // If the member has the attribute JsonForceAttribute, serialize it even if it is marked as ignored.
        if (member.GetCustomAttribute<JsonForceAttribute>() is not null)
        {
            // Only the Ignored flag is reset, so the name, converter and other settings from the
            // base contract still apply to a forced member.
            property.Ignored = false;
        }

        return property;
    }
}
