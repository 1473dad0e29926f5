/*
 * Read model of one organogram entry for display in a form. It holds the entry's own fields, with
 * the radio channel as a compact contract and the symbol as a SymbolContract. The full
 * RadioChannels and DepartmentStations lists sit alongside those fields. CanBeLeader, CanBeSector
 * and CanBeStaging are separate booleans here rather than the packed integer the entity stores.
 */
using System;
using System.Collections.Generic;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramGetContract
    {
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public Guid Id { get; set; }
        public bool CanBeLeader { get; set; }
        public bool CanBeSector { get; set; }
        public bool CanBeStaging { get; set; }
        public string RadioCall { get; set; }
        public string StagingLeadingChannel { get; set; }
        public string SectorLeadingChannel { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Information { get; set; }
        public string MobilePhone { get; set; }
        public GetCompactRadioChannelContract RadioChannel { get; set; }
        public SymbolContract Symbol { get; set; }
        public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
        public string SymbolLabel { get; set; }
        public Guid? DepartamentStationId { get; set; }
        public List<AbbreviatedNamedItemContract> DepartmentStations { get; set; }
    }
}
