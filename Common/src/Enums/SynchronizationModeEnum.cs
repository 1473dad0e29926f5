/*
 * Synchronization modes where each Master or Local API mode has a department-access variant,
 * followed by Other at 5.
 */
namespace Common.Enums
{
    public enum SynchronizationModeEnum
    {
        ClientViaMasterApi = 1,
        ClientViaMasterApi_WithDepartmentAcess = 2,
        ClientViaLocalApi = 3,
        ClientViaLocalApi_WithDepartmentAcess = 4,
        Other = 5
    }
}
