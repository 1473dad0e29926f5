/*
 * Geomaps license levels valued 1 to 9, which GeomapsLevelExtensions.Check tests against named
 * level sets.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum GeomapsLevelEnum
    {
        None = 1,
        Basic = 2,
        Startup = 3,
        Advanced = 4,
        Bundle = 5,
        Enterprise = 6,
        Platinum = 7,
        TATICIAN = 8,
        STRATEGIST = 9
    }
}
