/*
 * Answers whether a geomaps level belongs to a named level set, using a fixed table from each
 * GeomapsLevelSetEnum member to the levels it admits.
 */
using System.Diagnostics.CodeAnalysis;

namespace Licensing.Enums;

public static class GeomapsLevelExtensions
{
    /// <summary>
    /// Every GeomapsLevelSetEnum member has an entry, but None, TATICIAN and STRATEGIST appear in
    /// no array, so Check returns false for them whatever set is asked for.
    /// </summary>
    static readonly Dictionary<GeomapsLevelSetEnum, GeomapsLevelEnum[]> sets = new() {{GeomapsLevelSetEnum.Advanced_Enterprise_Platinum,new GeomapsLevelEnum[] { GeomapsLevelEnum.Advanced, GeomapsLevelEnum.Enterprise, GeomapsLevelEnum.Platinum } }, {GeomapsLevelSetEnum.Basic_Advanced_Enterprise_Platinum,new GeomapsLevelEnum[] { GeomapsLevelEnum.Basic, GeomapsLevelEnum.Advanced, GeomapsLevelEnum.Enterprise, GeomapsLevelEnum.Platinum } }, {GeomapsLevelSetEnum.Basic_Bundle_Startup_Advanced,new GeomapsLevelEnum[] { GeomapsLevelEnum.Basic, GeomapsLevelEnum.Bundle, GeomapsLevelEnum.Startup, GeomapsLevelEnum.Advanced } }, {GeomapsLevelSetEnum.Bundle_Startup,new GeomapsLevelEnum[] { GeomapsLevelEnum.Bundle, GeomapsLevelEnum.Startup } }, {GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum,new GeomapsLevelEnum[] { GeomapsLevelEnum.Bundle, GeomapsLevelEnum.Startup, GeomapsLevelEnum.Advanced, GeomapsLevelEnum.Enterprise, GeomapsLevelEnum.Platinum } }, {GeomapsLevelSetEnum.Enterprise_Platinum,new GeomapsLevelEnum[] { GeomapsLevelEnum.Enterprise, GeomapsLevelEnum.Platinum } }, {GeomapsLevelSetEnum.Bundle_Startup_Advanced,new GeomapsLevelEnum[] { GeomapsLevelEnum.Bundle, GeomapsLevelEnum.Startup, GeomapsLevelEnum.Advanced } }, {GeomapsLevelSetEnum.Advanced_Bundle_Enterprise_Platinum,new GeomapsLevelEnum[] { GeomapsLevelEnum.Advanced, GeomapsLevelEnum.Bundle, GeomapsLevelEnum.Enterprise, GeomapsLevelEnum.Platinum } }};

    /// <summary>
    /// Looks the set up and scans its array. For example, Startup with Bundle_Startup gives true
    /// and Startup with Enterprise_Platinum gives false, while a set value outside the table throws
    /// KeyNotFoundException.
    /// </summary>
    static public bool Check(this GeomapsLevelEnum lvl, GeomapsLevelSetEnum requiredLevels)
        => sets[requiredLevels].Contains(lvl);
}
