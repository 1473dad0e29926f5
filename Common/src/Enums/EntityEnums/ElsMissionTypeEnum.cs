/*
 * Lists mission types starting with Default at 0, so default(ElsMissionTypeEnum) is Default; Test
 * and Information carry no translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum ElsMissionTypeEnum
    {
        [TranslationKey("ElsMissionTypeEnum_Default")]
        Default = 0,

        [TranslationKey("ElsMissionTypeEnum_Distribution")]
        Distribution = 1,

        [TranslationKey("ElsMissionTypeEnum_Delegation")]
        Delegation = 2,

        [TranslationKey("ElsMissionTypeEnum_POL_BAO")]
        POL_BAO = 3,
        Test = 4,
        Information = 5,
    }
}
