/*
 * Mobile license levels, from None at 1 up to Platinum at 7.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum MobileLevelEnum
    {
        None = 1,
        Basic = 2,
        Startup = 3,
        Advanced = 4,
        Bundle = 5,
        Enterprise = 6,
        Platinum = 7
    }
}
