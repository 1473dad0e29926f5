/*
 * Marker attribute with no data, placed on enums such as LoggableHistoryEntityEnum.
 */
namespace Common.Attributes
{
    public class GenerateClientEnumAttribute : System.Attribute
    {
        public GenerateClientEnumAttribute()
        {
        }
    }
}
