/*
 * Form model for an organogram abbreviation that maps contact, radio and symbol fields to and from
 * the OrganogramAbbreviation entity. When writing, GetPredefinedOrganogramType packs the three
 * CanBe flags into one integer bit set. When reading, FillFromEntity unpacks them by masking.
 * GetUniqueValueContract supplies Id and Name for uniqueness checks.
 */
using System;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using Common.Enums.EntityEnums;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramAddContract : IFormInputContract, IConvertableToEntity<OrganogramAbbreviation>, IFillableFromEntity<OrganogramAbbreviation>
    {
        public Guid? Id { get; set; }

        [Required]
        public Guid? SymbolId { get; set; }

        public Guid? RadioChannelId { get; set; }

        /// <summary>
        /// FillFromEntity leaves this null. When it is set, GetEntity takes the channel id from it
        /// in preference to RadioChannelId.
        /// </summary>
        public GetCompactRadioChannelContract RadioChannel { get; set; }

        [Required]
        public string Abbreviation { get; set; }

        [Required]
        public string Name { get; set; }

        public string Information { get; set; }

        public string RadioCall { get; set; }

        public string Phone { get; set; }

        public string MobilePhone { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public string StagingLeadingChannel { get; set; }

        public string SectorLeadingChannel { get; set; }

        public bool CanBeLeader { get; set; }

        public bool CanBeSector { get; set; }

        public bool CanBeStaging { get; set; }

        [MaxLength(6)]
        public string SymbolLabel { get; set; }

        /// <summary>
        /// Mapped to and from the entity's DepartmentStationId.
        /// </summary>
        public Guid? DepartamentStationId { get; set; }

        /// <summary>
        /// ORs the enum value of each enabled role into one int, and gives 0 when no role is
        /// enabled. Example: with CanBeSector and CanBeLeader set, the result is Sector | Leader,
        /// and FillFromEntity reads that back as both true and CanBeStaging false.
        /// </summary>
        public int GetPredefinedOrganogramType()
        {
            var result = 0;

            if (CanBeSector)
            {
                result |= (int)OrganogramAbbreviationTypeEnum.Sector;
            }

            if (CanBeStaging)
            {
                result |= (int)OrganogramAbbreviationTypeEnum.Staging;
            }

            if (CanBeLeader)
            {
                result |= (int)OrganogramAbbreviationTypeEnum.Leader;
            }

            return result;
        }

        public OrganogramAbbreviation GetEntity(OrganogramAbbreviation entity = null)
        {
            // A new entity is made when none is passed. Id is not copied, so the entity keeps its
            // own key.
            entity ??= new();
            entity.Abbreviation = Abbreviation;
            entity.Email = Email;
            entity.Fax = Fax;
            entity.Information = Information;
            entity.MobilePhoneNumber = MobilePhone;
            entity.Name = Name;
            entity.PhoneNumber = Phone;
            entity.RadioCall = RadioCall;
            // The channel is taken from the RadioChannel object, falling back to RadioChannelId when
            // no object is given.
            entity.RadioChannelId = RadioChannel?.Id ?? RadioChannelId;
            entity.SectorLeadingChannel = SectorLeadingChannel;
            entity.StagingLeadingChannel = StagingLeadingChannel;
            entity.SymbolId = SymbolId;
            entity.SymbolLabel = SymbolLabel;
            // The stored type is rebuilt from the current flags on every call, so unchecking a
            // role clears its bit.
            entity.OrganogramAbbreviationType = GetPredefinedOrganogramType();
            entity.DepartmentStationId = DepartamentStationId;

            return entity;
        }

        public void FillFromEntity(OrganogramAbbreviation entity)
        {
            Id = entity.Id;
            Abbreviation = entity.Abbreviation;
            Email = entity.Email;
            Fax = entity.Fax;
            Information = entity.Information;
            MobilePhone = entity.MobilePhoneNumber;
            Name = entity.Name;
            Phone = entity.PhoneNumber;
            RadioCall = entity.RadioCall;
            RadioChannelId = entity.RadioChannelId;
            SectorLeadingChannel = entity.SectorLeadingChannel;
            StagingLeadingChannel = entity.StagingLeadingChannel;
            SymbolId = entity.SymbolId;
            SymbolLabel = entity.SymbolLabel;
            // Each flag is true when its bit is present in the stored type. Bits other than these
            // three are ignored when reading.
            CanBeSector = (entity.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Sector) != 0;
            CanBeStaging = (entity.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Staging) != 0;
            CanBeLeader = (entity.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Leader) != 0;
            DepartamentStationId = entity.DepartmentStationId;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // Only Name goes into the key, not Abbreviation. A missing Id becomes Guid.Empty.
            return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { Name });
        }
    }
}
