/*
 * Form and CSV import model for a radio channel that maps its fields to and from the RadioChannel
 * entity. The entity constructor reads them in through FillFromEntity. GetEntity writes them onto
 * a given entity or onto a new one. GetUniqueValueContract passes ExternalId as well as Name.
 */
using System;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.RadioChannels
{
    public class RadioChannelFormInputContract : IFormInputContract, IConvertableToEntity<RadioChannel>, IFillableFromEntity<RadioChannel>, ICsvImportContractWithRowNumber
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string GroupName { get; set; }
        public string Explanation { get; set; }
        public RadioChannelTypeEnum Type { get; set; }
        public string ExternalId { get; set; }
        /// <summary>
        /// Part of ICsvImportContractWithRowNumber. No method of this class reads or sets it.
        /// </summary>
        public int? CsvImportFileRowNumber { get; set; }
        public int? SpeedDial { get; set; }

        public RadioChannelFormInputContract()
        {
        }

        public RadioChannelFormInputContract(RadioChannel radioChannel)
        {
            FillFromEntity(radioChannel);
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // ExternalId goes in as its own argument, beside the Id and the Name list. A missing
            // Id becomes Guid.Empty.
            return new UniqueValueContract(Id ?? Guid.Empty, ExternalId, new List<string>
            {
                Name
            });
        }

        public RadioChannel GetEntity(RadioChannel entity = null)
        {
            // A new entity is made when none is passed. Id and CsvImportFileRowNumber are not
            // written to the entity.
            entity ??= new();

            entity.Name = Name;
            entity.GroupName = GroupName;
            entity.Type = Type;
            entity.Explanation = Explanation;
            entity.Description = Description;
            entity.ExternalId = ExternalId;
            entity.SpeedDial = SpeedDial;
            return entity;
        }

        public void FillFromEntity(RadioChannel entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            GroupName = entity.GroupName;
            Type = entity.Type;
            Explanation = entity.Explanation;
            Description = entity.Description;
            ExternalId = entity.ExternalId;
            SpeedDial = entity.SpeedDial;
        }
    }
}
