/*
 * Defines two enums: synchronization roles with translation keys, marked GenerateClientEnum, and
 * synchronization types running from Disabled at 1 to Customizable at 4.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum SynchronizationRoleEnum
    {
        [TranslationKey("SynchronizationRoleEnum_Master")]
        Master = 1,
        [TranslationKey("SynchronizationRoleEnum_Client")]
        Client = 2,
        [TranslationKey("SynchronizationRoleEnum_NoSynchronization")]
        NoSynchronization = 3,
    }
    
    public enum SynchronizationTypeEnum
    {
        Disabled = 1,
        Full = 2,
        Selective = 3,
        Customizable = 4
    }
}
