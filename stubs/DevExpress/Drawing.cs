// Stand-in for DevExpress reporting (not served by NuGet here): drawing and layout value types the report classes set.
using System.Drawing;

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    public class DXFont
    {
        public DXFont(string name, float size) : this(name, size, DXFontStyle.Regular)
        {
        }

        public DXFont(string name, float size, DXFontStyle style)
        {
            Name = name;
            Size = size;
            Style = style;
        }

        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
        public bool Bold => Style.HasFlag(DXFontStyle.Bold);
    }

    public class DXMargins
    {
        public DXMargins()
        {
        }

        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }

}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        Custom = 0,
        Letter = 1,
        A4 = 9,
        A5 = 11,
        A4Rotated = 55
    }
}

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }

    /// <summary>
    /// Trusted types for report layout deserialization: layouts name their report type, and only
    /// types of registered assemblies or classes are created from a layout.
    /// </summary>
    public static class DeserializationSettings
    {
        private static readonly HashSet<string> TrustedAssemblies = new(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<Type> TrustedClasses = new();
        [ThreadStatic] private static int trustedScope;

        public static bool SafeDeserialization { get; private set; }

        public static void EnableSafeDeserialization() => SafeDeserialization = true;

        public static void RegisterTrustedAssembly(string assemblyName)
        {
            lock (TrustedAssemblies)
            {
                TrustedAssemblies.Add(assemblyName);
            }
        }

        public static void RegisterTrustedAssembly(System.Reflection.Assembly assembly) => RegisterTrustedAssembly(assembly.GetName().Name);

        public static void RegisterTrustedClass(Type type)
        {
            lock (TrustedClasses)
            {
                TrustedClasses.Add(type);
            }
        }

        public static void InvokeTrusted(Action action)
        {
            trustedScope++;
            try
            {
                action();
            }
            finally
            {
                trustedScope--;
            }
        }

        public static bool IsTrusted(Type type)
        {
            if (!SafeDeserialization || trustedScope > 0)
            {
                return true;
            }

            lock (TrustedAssemblies)
            {
                if (TrustedAssemblies.Contains(type.Assembly.GetName().Name))
                {
                    return true;
                }
            }

            lock (TrustedClasses)
            {
                return TrustedClasses.Contains(type);
            }
        }
    }
}

namespace DevExpress.XtraPrinting
{
    [Flags]
    public enum BorderSide
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
        All = Left | Top | Right | Bottom
    }

    public enum ImageSizeMode { Normal, StretchImage, AutoSize, CenterImage, ZoomImage, Squeeze, Cover }

    public enum PageInfo { None, Number, NumberOfTotal, RomanLowNumber, RomanHiNumber, DateTime, UserName, Total }

    public enum TextAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        TopJustify,
        MiddleJustify,
        BottomJustify
    }

    public struct PaddingInfo
    {
        public PaddingInfo(float left, float right, float top, float bottom, float dpi)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }

        public PaddingInfo(int left, int right, int top, int bottom) : this(left, right, top, bottom, 100f)
        {
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
        public float Dpi { get; set; }
    }
}

namespace DevExpress.XtraPrinting.Drawing
{
    /// <summary>
    /// An image given as bytes, or as the base64 text that a report's expression binding yields.
    /// </summary>
    public class ImageSource
    {
        public ImageSource(bool isSvg, string data)
        {
            IsSvg = isSvg;
            Data = string.IsNullOrEmpty(data) ? Array.Empty<byte>() : Convert.FromBase64String(data);
        }

        public ImageSource(string imageType, string data) : this(false, data)
        {
        }

        public ImageSource(byte[] data)
        {
            Data = data ?? Array.Empty<byte>();
        }

        public bool IsSvg { get; }
        public byte[] Data { get; }
    }
}

namespace DevExpress.XtraPrinting.Shape
{
    public abstract class ShapeBase
    {
    }

    public class ShapeRectangle : ShapeBase
    {
        public int Fillet { get; set; }
    }

    public class ShapeLine : ShapeBase
    {
    }
}
