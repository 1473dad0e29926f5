/*
 * Attaches one integer zoom value to any target through a public field.
 */
using System;

namespace Common.Attributes
{
    public class ZoomAttribute: Attribute
    {
        public int zoom;
        public ZoomAttribute(int z)
        {
            zoom = z;
        }
    }
}
