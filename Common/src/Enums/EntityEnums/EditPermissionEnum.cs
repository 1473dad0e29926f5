/*
 * Grades edit rights from None through PartialEdit to FullEdit. None is 0, so an unset or default
 * value is None.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum EditPermissionEnum
    {
        [TranslationKey("EditPermissionEnum_None")]
        None = 0,

        [TranslationKey("EditPermissionEnum_PartialEdit")]
        PartialEdit = 1,

        [TranslationKey("EditPermissionEnum_FullEdit")]
        FullEdit = 2,
    }
}
