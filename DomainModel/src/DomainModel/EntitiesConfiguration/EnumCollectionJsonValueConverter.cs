using System.Text.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DomainModel.EntitiesConfiguration
{
    /// <summary>
    /// Stores a collection of enum values in one column as a JSON array.
    /// </summary>
    public class EnumCollectionJsonValueConverter<TEnum> : ValueConverter<ICollection<TEnum>, string>
        where TEnum : struct, Enum
    {
        public EnumCollectionJsonValueConverter()
            : base(
                values => JsonSerializer.Serialize(values, (JsonSerializerOptions)null),
                json => string.IsNullOrEmpty(json) ? new List<TEnum>() : JsonSerializer.Deserialize<List<TEnum>>(json, (JsonSerializerOptions)null))
        {
        }
    }
}
