/*
 * Change event reporting that a role's readiness changed in a mission for a user, with the kind of
 * action and the readiness value as an enum image.
 */
using System;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;

namespace MiviZo.Infrastructure.UserSession.Models
{
    public class RoleReadinessChangedEvent : ChangeEventBase
    {
        public ActionTypeEnum ActionType { get; set; }
        public Guid MissionId { get; set; }
        public Guid RoleId { get; set; }
        public EnumImageContract<ReadinessTypeEnum> Readiness { get; set; }
        public Guid UserId { get; set; }
    }
}
