/*
 * Object management level sets that Check accepts, numbered from 2, with no member at 1.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum ObjectManagementLevelSetEnum
    {
        Basic_Advanced_Enterprise_Platinum = 2,
        Advanced_Enterprise_Platinum = 3,
        Enterprise_Platinum = 4
    }
}
