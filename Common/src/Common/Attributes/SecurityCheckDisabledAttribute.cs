using System;

namespace Common.Attributes
{
    /// <summary>
    /// Marks a method that runs without the security check of its service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class SecurityCheckDisabledAttribute : Attribute
    {
        public SecurityCheckDisabledAttribute()
        {
        }
    }
}
