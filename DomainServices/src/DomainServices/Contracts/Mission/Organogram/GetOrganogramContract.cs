/*
 * Read model for an organogram area view, holding level, parent links, staff counts, sharing state
 * and enforcement information. EnforcementInformation starts as an empty form contract rather than
 * null. Several members have internal setters, so only the same assembly can fill them.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using RestSharp.Extensions;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramContract
    {
        public int Level { get; set; }
        public Guid? ParentId { get; set; }
        public Guid? ParentSectorId { get; set; }
        public string? SectorChannel { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualStaff { get; set; }
        public int ActualTotalStaff { get; set; }
        public int ScbaValue { get; set; }
        public bool IsNominalStaff { get; set; }
        /// <summary>
        /// With IsNominalStaff true, the staff figure is wrapped in parentheses. Scba adds a slash
        /// plus the value only when it is positive: ScbaValue 3 yields "/3", while 0 yields an
        /// empty string.
        /// </summary>
        public string StaffPrefix => IsNominalStaff ? "(" : string.Empty;
        public string StaffSufix => IsNominalStaff ? ")" : string.Empty;
        public string Scba => ScbaValue > 0 ? $"/{ScbaValue}" : string.Empty;
        public string Name { get; set; }
        public Guid? DefaultSymbolId { get; set; }
        public Guid? MissionId { get; set; }
        public List<EnumImageContract<MissionShareStatusEnum>> MissionShareStatuses { get; internal set; }
        public bool IsPartlyShared { get; set; }
        public Guid? SharedOrganogramAreaId { get; internal set; }

        public Guid? MainDepartmentStationId { get; internal set; }
        public GetMissonEnforcementInformationFormContract EnforcementInformation { get; set; } = new GetMissonEnforcementInformationFormContract();
    }
}
