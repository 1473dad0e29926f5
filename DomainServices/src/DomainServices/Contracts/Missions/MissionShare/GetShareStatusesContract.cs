/*
 * Asks for the share statuses of one mission across the given department stations. Both members
 * are marked TranslatedRequired.
 */
using Common.Attributes.Validation;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class GetShareStatusesContract
    {
        [TranslatedRequired]
        public Guid MissionId { get; set; }

        [TranslatedRequired]
        public IEnumerable<Guid> DepartmentStationIds { get; set; }
    }
}
