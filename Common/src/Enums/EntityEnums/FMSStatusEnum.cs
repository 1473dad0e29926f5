/*
 * Three statuses numbered 1 to 3; zero, the default value, names none of them.
 */
namespace Common.Enums.EntityEnums
{
    public enum FMSStatusEnum
    {
        // 3 FMS States
        Available = 1,
        Staging = 2,
        Mission = 3,
    }
}
