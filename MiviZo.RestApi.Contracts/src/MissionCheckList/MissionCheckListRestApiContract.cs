/*
 * A mission checklist with its id, an optional ChecklistId, keywords, station, items and role ids;
 * no field here carries a validation attribute.
 */
using System;
using System.Collections.Generic;

namespace MiviZo.RestApi.Contracts.MissionCheckList
{
    public class MissionCheckListRestApiContract
    {
        public Guid Id { get; set; }
        public Guid? ChecklistId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<string> MissionKeywords { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public List<MissionCheckListItemRestApiContract> Items { get; set; }
        public List<Guid> RoleIds { get; set; }
    }
}
