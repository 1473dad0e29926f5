/*
 * Describes an organogram area: name, type, radio and contact details, map position, staff counts,
 * leader, parent area, station, symbol and visibility flags, plus nested lists of resources,
 * messages and damages.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Message;

namespace MiviZo.RestApi.Contracts.OrganogramArea
{
    public class OrganogramAreaRestApiContract : BaseRestApiContract
    {
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// MissionId is optional, so this contract does not require an area to be tied to a
        /// mission.
        /// </summary>
        public Guid? MissionId { get; set; }

        [EnumValidator]
        public OrganogramAreaTypeEnum? Type { get; set; }
        public string StagingLeadingChannel { get; set; }
        public string SectorLeadingChannel { get; set; }
        public string PhoneNumber { get; set; }
        public string Fax { get; set; }
        public string SymbolLabel { get; set; }
        public string Abbreviation { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        [Range(-180, 180)]
        public double? MapLongitude { get; set; }
        [Range(-90, 90)]
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        /// <summary>
        /// The staff counts are non-nullable ints, unlike the nullable counts on mission resources,
        /// so an unsent count reads as 0.
        /// </summary>
        public int ActualResourceLeader { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualStaff { get; set; }
        public string Leader { get; set; }
        /// <summary>
        /// ParentAreaId refers to another area by id, so areas can nest; it is null when no parent
        /// is set.
        /// </summary>
        public Guid? ParentAreaId { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public Guid? SymbolId { get; set; }
        public DateTime? ModificationDate { get; set; }
        public bool? IsHidden { get; set; }
        public bool? IsPlanned { get; set; }
        
        /// <summary>
        /// The nested lists reuse the full resource, message and damage contracts, and each may be
        /// null.
        /// </summary>
        public List<MissionResourceRestApiContract> Resources { get; set; }
        public List<MessageRestApiContract> Messages { get; set; }
        public List<DamageRestApiContract> Damages { get; set; }
    }
}
