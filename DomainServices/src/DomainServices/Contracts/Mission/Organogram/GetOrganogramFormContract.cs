/*
 * Edit-form model for one organogram area, either built from an OrganogramArea entity or left
 * empty for new input. When the area stands for another mission, the entity constructor asks
 * ShouldUseInfoFromChildMissionForMissionArea for that mission's command area. It then takes the
 * descriptive and staff fields from that command area. Id, type, parent, symbol and department
 * station always come from the given area. The entity constructor leaves the lookup lists and
 * MissionRadioChannels null.
 */
using Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramFormContract
    {
        public Guid? Id { get; set; }
        public OrganogramAreaTypeEnum Type { get; set; }
        public Guid? ParentId { get; set; }
        public SymbolContract? Symbol { get; set; }

        public string? Abbreviation { get; set; }
        public string? Name { get; set; }
        public string? Leader { get; set; }
        public string? MapAddress { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string? Description { get; set; }

        public int ActualStaff { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualTotalStaff { get; set; }
        public int ActualScba { get; set; }
        public bool HasChildren { get; set; }
        public string? SymbolLabel { get; set; }
        public string? ExternalId { get; set; }
        public List<GetOrganogramFormAbbreviationContract>? Abbreviations { get; set; }
        public List<GetOrganogramFormLeaderContract>? Leaders { get; set; }
        public List<GetOrganogramFormDepartmentContract>? Departments { get; set; }
        /// <summary>
        /// ResourcesList has an internal setter, so only this assembly can assign it.
        /// </summary>
        public List<GetOrganogramFormResourceContract>? ResourcesList { get;internal set; }

        public Guid? DepartmentStationId { get; set; }
        public bool IsPlanned { get; set; }
        public string? RadioCall { get; set; }
        public string? RadioChannel { get; set; }
        public List<GetOrganogramAreaRadioChannelContract> MissionRadioChannels { get; set; }

        /// <summary>
        /// Starts the three lookup lists empty, while ResourcesList and MissionRadioChannels remain
        /// null. The entity constructor does not chain to this one, so its lists stay null.
        /// </summary>
        public GetOrganogramFormContract()
        {
            Abbreviations = new List<GetOrganogramFormAbbreviationContract>();
            Leaders = new List<GetOrganogramFormLeaderContract>();
            Departments = new List<GetOrganogramFormDepartmentContract>();
        }

        public GetOrganogramFormContract(OrganogramArea organogramArea)
        {
            Id = organogramArea.Id;
            // A null entity type falls back to Sector.
            Type = organogramArea.Type ?? OrganogramAreaTypeEnum.Sector;
            ParentId = organogramArea.ParentAreaId;
            var symbol = organogramArea.Symbol;
            // Symbol is null when the entity has no symbol loaded.
            Symbol = symbol is not null ? new SymbolContract(symbol) : null;
            DepartmentStationId = organogramArea.DepartmentStationId;
            var overrideArea = ShouldUseInfoFromChildMissionForMissionArea(organogramArea);
            // Both branches copy the same fields and differ only in their source. A field added to
            // one branch must also be added to the other to keep them aligned.
            if (overrideArea is { })
            {
                Abbreviation = overrideArea.Abbreviation;
                Name = overrideArea.Name;
                Leader = overrideArea.Leader;
                MapAddress = overrideArea.MapAddress;
                MapLatitude = overrideArea.MapLatitude;
                MapLongitude = overrideArea.MapLongitude;
                Description = overrideArea.Description;
                ActualStaff = overrideArea.ActualStaff;
                ActualGroupLeader = overrideArea.ActualGroupLeader;
                ActualResourceLeader = overrideArea.ActualResourceLeader;
                // Total staff is staff plus group leaders plus resource leaders, without SCBA; 4,
                // 1 and 1 give 6.
                ActualTotalStaff = overrideArea.ActualStaff + overrideArea.ActualGroupLeader + overrideArea.ActualResourceLeader;
                ActualScba = overrideArea.ActualScba;
                SymbolLabel = overrideArea.SymbolLabel;
                ExternalId = overrideArea.ExternalId;
                IsPlanned = overrideArea.IsPlanned;
            }
            else
            {
                Abbreviation = organogramArea.Abbreviation;
                Name = organogramArea.Name;
                Leader = organogramArea.Leader;
                MapAddress = organogramArea.MapAddress;
                MapLatitude = organogramArea.MapLatitude;
                MapLongitude = organogramArea.MapLongitude;
                Description = organogramArea.Description;
                ActualStaff = organogramArea.ActualStaff;
                ActualGroupLeader = organogramArea.ActualGroupLeader;
                ActualResourceLeader = organogramArea.ActualResourceLeader;
                ActualTotalStaff = organogramArea.ActualStaff + organogramArea.ActualGroupLeader + organogramArea.ActualResourceLeader;
                ActualScba = organogramArea.ActualScba;
                SymbolLabel = organogramArea.SymbolLabel;
                ExternalId = organogramArea.ExternalId;
                IsPlanned = organogramArea.IsPlanned;
            }
            
        }

        /// <summary>
        /// Return area of child mission when conditions suites requirements for mission sharing
        /// scenarios
        /// </summary>
        /// <param name="organogramArea"></param>
        /// <returns></returns>
        public OrganogramArea? ShouldUseInfoFromChildMissionForMissionArea(OrganogramArea organogramArea)
        {
            // Both parts are needed: the area must be of type Mission and must link to a mission.
            bool condition =
                organogramArea.Type == OrganogramAreaTypeEnum.Mission &&
                organogramArea.MissionAsOrganogramArea is {};
            // Takes the first Command area in the linked mission's area collection, in that
            // collection's order. It is null when there is no link, no loaded collection or no
            // command area.
            var updateFrom = organogramArea.MissionAsOrganogramArea?.OrganogramAreas?.FirstOrDefault(q => q.Type == OrganogramAreaTypeEnum.Command);
            // Returns null unless both the condition and a command area hold, so the constructor
            // then uses the area's own fields.
            if (condition && updateFrom is { })
                return updateFrom;
            return null;
        }
    }
}
