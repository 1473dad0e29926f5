/*
 * Change event with a role's readiness value in a mission and the identifier of the user involved.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
    public class ReadinessRoleChangedEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public Guid RoleId { get; set; }
        public EnumImageContract<ReadinessTypeEnum> Readiness { get; set; }
        public Guid UserId { get; set; }
    }
}
