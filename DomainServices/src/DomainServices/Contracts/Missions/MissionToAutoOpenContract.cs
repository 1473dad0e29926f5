/*
 * An optional mission and role pair for opening a mission automatically.
 */
using System;

namespace DomainServices.Contracts.Missions
{
    public class MissionToAutoOpenContract
    {
        public Guid? MissionId { get; set; }
        public Guid? RoleId { get; set; }
    }
}
