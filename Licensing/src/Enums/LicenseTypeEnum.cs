/*
 * Four license types: trial and standard, each also in an all-levels form.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum LicenseTypeEnum
    {
        Trial = 1,
        Standard = 2,
        AllLevelsTrial = 3,
        AllLevelsStandard = 4
    }
}
