/*
 * Marker attribute with no data; only its presence carries meaning.
 */
using System;

namespace Common.Attributes
{
    public class BaseAttribute : Attribute
    {
        public BaseAttribute()
        {
        }
    }
}
