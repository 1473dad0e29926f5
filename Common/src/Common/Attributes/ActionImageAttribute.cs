/*
 * Attaches a CSS list class name string to any target, stored as given.
 */
using System;

namespace Common.Attributes
{
    public class ActionImageAttribute : Attribute
    {
        public string CssListClassName { get; set; }
        public ActionImageAttribute(string cssListClassName)
        {
            CssListClassName = cssListClassName;
        }
    }
}
