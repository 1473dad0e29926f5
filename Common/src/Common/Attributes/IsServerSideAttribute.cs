using System;

namespace Common.Attributes
{
    /// <summary>
    /// Marks a class that runs on the server side only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class IsServerSideAttribute : Attribute
    {
        public IsServerSideAttribute()
        {
        }
    }
}
