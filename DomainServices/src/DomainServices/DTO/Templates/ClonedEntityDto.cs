/*
 * Working state for a clone operation. It pairs source and clone ids for the mission and for
 * organogram areas, messages, resources, mission resources, maps, map elements and CRM shift
 * schedules, and it collects the contracts to add or update. The constructor creates every
 * dictionary and list empty, so callers can add to them at once. MissionDto and
 * AddOrganogramTemplateMissionContract start null.
 */
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Missions;
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Templates
{
    public class ClonedEntityDto
    {
        public ClonedEntityInfo ClonedMission { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedOrganogramAreas { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedMessages { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedResources { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedMissionResources { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedMaps { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedMapElements { get; set; }
        public IDictionary<Guid, ClonedEntityInfo> ClonedCrmShiftSchedules { get; set; }
        /// <summary>
        /// The constructor does not set this property, so it is null until assigned.
        /// </summary>
        public AddEditMissionDto MissionDto { get; set; }
        public AddOrganogramTemplateMissionContract AddOrganogramTemplateMissionContract { get; set; }
        /// <summary>
        /// Organogram areas and enforcement areas each have an add list and an Update list, and all
        /// of them are created empty.
        /// </summary>
        public List<AddEditOrganogramStandardItemContract> OrganogramAreaContracts { get; set; }
        public List<AddEditOrganogramStandardItemContract> UpdateOrganogramAreaContracts { get; set; }
        public List<AddDamageContract> DamageContracts { get; set; }
        public List<AddEditEnforcementAreaContract> EnforcementAreaContracts { get; set; }
        public List<AddEditEnforcementAreaContract> UpdateEnforcementAreaContracts { get; set; }
        public List<AddEnforcementContactContract> EnforcementContactContracts { get; set; }
        public List<AddEnforcementTaskContract> EnforcementTaskContracts { get; set; }

        public ClonedEntityDto()
        {
            // ClonedMission starts as a pair of Guid.Empty ids rather than null.
            this.ClonedMission = new ClonedEntityInfo(Guid.Empty, Guid.Empty);
            // Dictionary.Add throws on a repeated key, while the indexer overwrites, so each key
            // holds one clone pair.
            this.ClonedOrganogramAreas = new Dictionary<Guid, ClonedEntityInfo>();
            this.ClonedMessages = new Dictionary<Guid, ClonedEntityInfo>();
            this.ClonedResources = new Dictionary<Guid, ClonedEntityInfo>();
            this.ClonedMissionResources = new Dictionary<Guid, ClonedEntityInfo>();
            this.ClonedMaps = new Dictionary<Guid, ClonedEntityInfo>();
            this.ClonedMapElements = new Dictionary<Guid, ClonedEntityInfo>();
            this.ClonedCrmShiftSchedules = new Dictionary<Guid, ClonedEntityInfo>();
            this.OrganogramAreaContracts = new List<AddEditOrganogramStandardItemContract>();
            this.DamageContracts = new List<AddDamageContract>();
            this.EnforcementContactContracts = new List<AddEnforcementContactContract>();
            this.EnforcementTaskContracts = new List<AddEnforcementTaskContract>();
            this.EnforcementAreaContracts = new List<AddEditEnforcementAreaContract>();
            this.UpdateOrganogramAreaContracts = new List<AddEditOrganogramStandardItemContract>();
            this.UpdateEnforcementAreaContracts = new List<AddEditEnforcementAreaContract>();
        }
    }

    /// <summary>
    /// Links one source entity's id to the id of its clone. The constructor's targetId argument is
    /// stored as CloneId.
    /// </summary>
    public class ClonedEntityInfo
    {
        public Guid SourceId { get; set; }
        public Guid CloneId { get; set; }

        public ClonedEntityInfo(Guid sourceId, Guid targetId)
        {
            SourceId = sourceId;
            CloneId = targetId;
        }
    }
}
