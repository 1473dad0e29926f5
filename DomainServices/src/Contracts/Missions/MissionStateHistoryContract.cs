/*
 * One entry in a mission's state history: the state, its icon, the attached user and role, and the
 * modification time.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace Contracts.Missions;

public class MissionStateHistoryContract
{
    #region Properties

    public MissionStateEnum MissionState { get; set; }
    public EnumImageContract<MissionStateEnum> StateIcon { get; set; }
    public User User { get; set; }
    public DateTime DateModified { get; set; }
    public Role Role { get; set; }

    #endregion
}
