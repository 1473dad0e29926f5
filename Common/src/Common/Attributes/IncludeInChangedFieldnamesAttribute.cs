using System;

namespace Common.Attributes
{
    /// <summary>
    /// Marks a property whose change is reported among the changed field names; properties without
    /// it take no part in change tracking.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class IncludeInChangedFieldnamesAttribute : Attribute
    {
        public IncludeInChangedFieldnamesAttribute()
        {
        }
    }
}
