/*
 * Attaches a head path string to any target, stored as given.
 */
using System;

namespace Common.Attributes
{
    public class HeadAttribute : Attribute
    {
        public string HeadPath { get; set; }
        public HeadAttribute(string headPath)
        {
            HeadPath = headPath;
        }
    }
}
