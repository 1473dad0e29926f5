/*
 * Object management levels, from Free at 1 rising to Platinum at 5.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum ObjectManagementLevelEnum
    {
        Free = 1,
        Basic = 2,
        Advanced = 3,
        Enterprise = 4,
        Platinum = 5
    }
}
