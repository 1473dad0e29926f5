/*
 * Flat read model of one organogram area, built from an OrganogramArea entity; a parameterless
 * constructor is kept for reflection. When the area represents another mission, the entity
 * constructor switches the abbreviation and name to that mission's data. It leaves Resources and
 * MissionId unset.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using RestSharp.Extensions;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramDataContract
    {
        public Guid Id { get; set; }
        public Guid? ParentId { get; set; }
        public Guid? SymbolId { get; set; }
        public OrganogramAreaTypeEnum? Type { get; set; }
        public string? Abbreviation { get; set; }
        public string? Name { get; set; }
        
        public string? Leader { get; set; }
        public string? AreaDescription { get; set; }
        
        public int ActualStaff { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualTotalStaff { get; set; }
        
        public string? SymbolLabel { get; set; }
        public List<GetOrganogramDataResourceContract> Resources { get; set; }
        public string? DepartmentStation { get; set; }
        public bool IsPlanned { get; set; }
        public Guid? MissionAsOrganogramAreaId { get; set; }
        public Guid? MissionId { get; set; }

        /// <summary>
        /// Only for reflection usage when converting to tipped data
        /// </summary>
        public GetOrganogramDataContract()
        {
        }

        public GetOrganogramDataContract(OrganogramArea organogramArea)
        {
            Id = organogramArea.Id;
            ParentId = organogramArea.ParentAreaId;
            SymbolId = organogramArea.SymbolId;
            // Without a linked mission, the entity's own abbreviation is used. With one, a
            // dispatch number that has a value gives "N - K" from number N and alarm keyword K.
            // Otherwise the four-digit start year, the year id and the keyword are joined with " -
            // ".
            var missionArea = organogramArea.MissionAsOrganogramArea;
            if (missionArea is null)
            {
                Abbreviation = organogramArea.Abbreviation;
            }
            else
            {
                Abbreviation = missionArea.DispatchNumber.HasValue()
                    ? missionArea.DispatchNumber + " - " + missionArea.AlarmKeyword
                    : $"{missionArea.StartDate:yyyy} - {missionArea.YearId} - {missionArea.AlarmKeyword}";
            }
            ActualGroupLeader = organogramArea.ActualGroupLeader;
            ActualStaff = organogramArea.ActualStaff;
            // Total staff sums staff, group leaders and resource leaders but not SCBA; 5 staff, 1
            // group leader and 2 resource leaders give 8.
            ActualTotalStaff = organogramArea.ActualStaff + organogramArea.ActualGroupLeader + organogramArea.ActualResourceLeader;
            ActualResourceLeader = organogramArea.ActualResourceLeader;
            AreaDescription = organogramArea.Description;
            Leader = organogramArea.Leader;
            // A linked mission supplies its alarm definition as the name instead of the area's own
            // name.
            Name = organogramArea.MissionAsOrganogramArea is {} ? organogramArea.MissionAsOrganogramArea.AlarmDefinition : organogramArea.Name;
            Type = organogramArea.Type;
            SymbolLabel = organogramArea.SymbolLabel;
            // Null-conditional access leaves DepartmentStation null when no station is loaded.
            DepartmentStation = organogramArea.DepartmentStation?.Name;
            IsPlanned = organogramArea.IsPlanned;
            MissionAsOrganogramAreaId = organogramArea.MissionAsOrganogramAreaId;
        }
    }
}
