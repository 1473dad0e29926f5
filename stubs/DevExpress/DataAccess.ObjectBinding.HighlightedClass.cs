// Stand-in for DevExpress.DataAccess (not served by NuGet here): the marker attribute that makes the
// report designer's object data source wizard list a class first. Only what the callers use.
using System;

namespace DevExpress.DataAccess.ObjectBinding
{
    /// <summary>
    /// Marks a class as a highlighted data source type for the report designer. Carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class HighlightedClassAttribute : Attribute
    {
    }
}
