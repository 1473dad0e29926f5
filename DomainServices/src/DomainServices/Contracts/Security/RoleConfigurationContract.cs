/*
 * Describes one role's configuration: its identity, a Functions flags value and one integer
 * bitmask per permission area. The session permission checks AND these masks against a right's
 * mask. The Is... properties decode single bits from Functions and MessageRights each time they
 * are read.
 */
using Common.Enums.EntityEnums;
using Common.Roles;
using System;
using System.Collections.Generic;
using static Common.Roles.RoleRights;

namespace DomainServices.Contracts.Security
{
    public class RoleConfigurationContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        /// <summary>
        /// Flags value: each Is... property below tests one bit with HasFlag, so a role can hold
        /// several functions at once.
        /// </summary>
        public RoleFunctionEnum Functions { get; set; }
        /// <summary>
        /// Each ...Rights integer is a bitmask for one area, and a right is granted when its mask
        /// shares any bit with it. For example, rights 6 (0b110) against mask 4 (0b100) grants, but
        /// against mask 1 it does not.
        /// </summary>
        public int MissionRights { get; set; }
        public int MissionElsRights { get; set; }
        public int MissionTemplatesRights { get; set; }
        public int SiteRights { get; set; }
        public int SimulatorRights { get; set; }
        public int TacticalMapRights { get; set; }
        public int VictimsRights { get; set; }
        public int StationCockpitRights { get; set; }
        public int CockpitRights { get; set; }
        public int DocumentArchiveRights { get; set; }
        public int CRMRights { get; set; }
        public int ResourceManagementFireRights { get; set; }
        public int ResourceManagementUsarRights { get; set; }
        public int ResourceManagementEmsRights { get; set; }
        public int ResourceManagementPoliceRights { get; set; }
        public int ResourceManagementArmyRights { get; set; }
        public int ResourceManagementOtherRights { get; set; }
        /// <summary>
        /// Applies to every resource service type; the per-service masks above are consulted only
        /// when this one lacks the bit.
        /// </summary>
        public int ResourceManagementAllRights { get; set; }
        public int MessageRights { get; set; }
        public int OrganogramRights { get; set; }
        public int OrganogramTemplateRights { get; set; }
        public int OverviewFilterRights { get; set; }
        public int LandmarkObjectOverviewRights { get; set; }
        public int LandmarkObjectBasicDataRights { get; set; }
        public int LandmarkObjectContactsRights { get; set; }
        public int LandmarkObjectFireDepartmentRights { get; set; }
        public int MessageTasksAllowedRecipientsRights { get; set; }
        public int LandmarkObjectPreventiveFpRights { get; set; }
        public int LandmarkObjectRescueRights { get; set; }
        public int LandmarkObjectHazardsRights { get; set; }
        public int LandmarkObjectDocumentsRights { get; set; }

        public bool IsRadio { get => Functions.HasFlag(RoleFunctionEnum.Radio); }
        public bool IsQualityManager { get => Functions.HasFlag(RoleFunctionEnum.QualityManager); }
        public bool IsAssistant { get => Functions.HasFlag(RoleFunctionEnum.Assistant); }
        public bool IsLeader { get => Functions.HasFlag(RoleFunctionEnum.Leader); }
        public bool IsObjectManagementManager { get => Functions.HasFlag(RoleFunctionEnum.ObjectManagementManager); }
        /// <summary>
        /// Casts the raw MessageRights integer to EMessageTasksRights, so only the bits of
        /// IncomingMailMonitoring decide the result.
        /// </summary>
        public bool IsIncomingMailMonitoring { get => ((EMessageTasksRights)MessageRights).HasFlag(EMessageTasksRights.IncomingMailMonitoring); }
        public string OutboxEmail { get; set; }
        /// <summary>
        /// Nullable, so a role may carry no threshold at all.
        /// </summary>
        public int? SessionExpirationThresholdInSeconds { get; set; }
        public IEnumerable<Guid> RoleDepartmentStationIds { get; set; }
        public int LogisticsRequestRights { get; set; }
        public int ChecklistsRights { get; set; }
    }
}
