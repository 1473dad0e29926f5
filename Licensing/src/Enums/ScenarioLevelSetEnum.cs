/*
 * Scenario level set names valued 1 to 10 that ScenarioLevelExtensions.Check accepts. Each name
 * lists the levels its table entry admits, and the Platinum set admits Platinum alone.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum ScenarioLevelSetEnum
    {
        Advanced_Enterprise_Platinum = 1,
        Basic_Advanced_Enterprise_Platinum = 2,
        Bundle_Startup = 3,
        Bundle_Startup_Advanced_Enterprise_Platinum = 4,
        Bundle_Startup_Enterprise_Platinum = 5,
        Enterprise_Platinum = 6,
        Free_Bundle_Startup_Advanced_Enterprise_Platinum = 7,
        Basic_Bundle_Startup_Advanced_Enterprise_Platinum = 8,
        Bundle_Advanced_Enterprise_Platinum = 9,
        Platinum = 10
    }
}
