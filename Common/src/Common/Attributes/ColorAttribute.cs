/*
 * Attaches an RGB color to any target, one byte per channel, so each of R, G and B ranges 0 to
 * 255.
 */
using System;

namespace Common.Attributes
{
    public class ColorAttribute : Attribute
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public ColorAttribute(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }
    }
}
