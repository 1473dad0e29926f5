/*
 * Names of the geomaps level sets that Check accepts, valued 1 to 8, where each name spells out
 * the levels its table entry admits.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum GeomapsLevelSetEnum
    {
        Advanced_Enterprise_Platinum = 1,
        Basic_Advanced_Enterprise_Platinum = 2,
        Basic_Bundle_Startup_Advanced = 3,
        Bundle_Startup = 4,
        Bundle_Startup_Advanced_Enterprise_Platinum = 5,
        Enterprise_Platinum = 6,
        Bundle_Startup_Advanced = 7,
        Advanced_Bundle_Enterprise_Platinum = 8,
    }
}
