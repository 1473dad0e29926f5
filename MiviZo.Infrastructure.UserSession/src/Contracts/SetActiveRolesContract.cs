/*
 * Input for setting a user's active roles on a site, with the session to act on and a mobile flag.
 * Both role id lists start as empty lists, not null.
 */
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Models;
using System;
using System.Collections.Generic;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class SetActiveRolesContract
    {
        public IEnumerable<Guid> RoleIdsToTakeover { get; set; } = new List<Guid>();
        public IEnumerable<Guid> RoleIds { get; set; } = new List<Guid>();
        public Guid? DepartmentStationId { get; set; }
        public Guid SiteId { get; set; }
        public Guid UserId { get; set; }
        public UserSessionData SessionData { get; set; }
        public bool IsMobileSession { get; set; }
    }
}
