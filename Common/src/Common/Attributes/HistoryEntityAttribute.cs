/*
 * Marker attribute with no data; only its presence carries meaning.
 */
namespace Common.Attributes
{
    using System;

    public class HistoryEntityAttribute : Attribute
    {
        public HistoryEntityAttribute()
        {
        }
    }
}
