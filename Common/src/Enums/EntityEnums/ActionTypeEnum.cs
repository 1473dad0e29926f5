/*
 * Lists action kinds numbered from 1; the implicit increments make Add 2 and
 * ChangeUserActiveRoleReadiness 11.
 */
namespace Common.Enums.EntityEnums;

public enum ActionTypeEnum
{
    RefreshAll = 1,
    Add,
    Delete,
    Update,
    ChangeRoleIsPresent,
    UpdateUserSessionDic,
    OpenMission,
    CloseMission,
    ChangeRoleSubstitution,
    ChangeRoleExpectedReturnDate,
    ChangeUserActiveRoleReadiness
}
