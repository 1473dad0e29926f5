/*
 * Marker attribute usable on any target, once per target, and inherited by derived types.
 */
using System;

namespace Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    
    public class DeletedFlagAttribute : Attribute
    {
        public DeletedFlagAttribute()
        {
        }
    }
}
