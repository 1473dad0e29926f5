/*
 * Property marker, once per property, inherited by overrides, with no data.
 */
using System;

namespace Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class TemplateIgnoreCloneAttribute : Attribute
    {
        public TemplateIgnoreCloneAttribute()
        {
        }
    }
}
