/*
 * Request to open a mission under one or more roles, optionally read-only. The constructor starts
 * the takeover list empty, while RolesIds stays null until it is set.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class OpenMissionContract
    {
        public Guid MissionId { get; set; }

        public List<Guid> RolesIds { get; set; }

        public List<Guid> RolesIdsToTakeover { get; set; }

        /// <summary>
        /// A null or single-item RolesIds gives false.
        /// </summary>
        public bool IsMultiRole => RolesIds != null && RolesIds.Count > 1;

        public bool IsOpendInreadOnly { get; set; }

        public OpenMissionContract()
        {
            RolesIdsToTakeover = new List<Guid>();
        }
    }
}
