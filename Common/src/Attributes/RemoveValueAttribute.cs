/*
 * Marker attribute for properties, applied at most once and not inherited by overrides.
 */
using System;

namespace Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class RemoveValueAttribute : Attribute
    {
        public RemoveValueAttribute()
        {
        }
    }
}
