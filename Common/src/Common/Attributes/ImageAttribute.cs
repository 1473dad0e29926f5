/*
 * Attaches a CSS class name string to any target, stored as given.
 */
using System;

namespace Common.Attributes
{
    public class ImageAttribute : Attribute
    {
        public string CssClassName { get; set; }
        public ImageAttribute(string cssClassName)
        {
            CssClassName = cssClassName;
        }
    }
}
