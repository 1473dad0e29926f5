/*
 * Sealed marker for fields and properties, once per member, carrying no data.
 */
namespace Common.Attributes
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class JsonForceAttribute : Attribute
    {
        public JsonForceAttribute()
        {
        }
    }
}
