/*
 * Groups ids of active roles into per-kind lists (radio, assistant, quality manager, incoming mail
 * monitoring) plus a general list. IActiveRoleInMissionHistoryProvider saves and reads it per
 * mission.
 */
using System;
using System.Collections.Generic;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class ActiveRolesInfoContract
    {
        public IEnumerable<Guid> IdsOfActiveRadioRoles { get; set; }

        public IEnumerable<Guid> IdsOfActiveAssistantRoles { get; set; }

        public IEnumerable<Guid> IdsOfActiveQualityManagerRoles { get; set; }

        public IEnumerable<Guid> IdsOfActiveIncomingMailMonitoringRoles { get; set; }

        public IEnumerable<Guid> IdsOfActiveRoles { get; set; }
    }
}
