/*
 * Scenario levels: the tiered levels None to Platinum at 1 to 7, then Free and six role names from
 * 8 to 14.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum ScenarioLevelEnum
    {
        None = 1,
        Basic = 2,
        Startup = 3,
        Advanced = 4,
        Bundle = 5,
        Enterprise = 6,
        Platinum = 7,
        Free = 8,
        Admin = 9,
        CADInvestigator = 10,
        Controller = 11,
        MSTR = 12,
        NonCADInvestigator = 13,
        Supervisor = 14
    }
}
