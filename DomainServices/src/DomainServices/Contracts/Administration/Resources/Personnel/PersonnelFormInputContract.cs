/*
 * Form and CSV import model for a person that maps the names, service type, resource type, HasScba
 * flag and symbol to and from the Personnel entity. The entity constructor reads them through
 * FillFromEntity. GetEntity writes them onto a given entity or onto a new one and does not touch
 * Id.
 */
using System;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.Resources.Personnel
{
    public class PersonnelFormInputContract : IFormInputContract, IConvertableToEntity<DomainModel.Entitites.Personnel>, IFillableFromEntity<DomainModel.Entitites.Personnel>, ICsvImportContractWithRowNumber
    {
        public Guid? Id { get; set; }

        [TranslatedRequired]
        public string FirstName { get; set; }

        [TranslatedRequired]
        public string LastName { get; set; }

        [TranslatedRequired]
        public ResourceServicesEnum ServiceType { get; set; }

        [TranslatedRequired]
        public Guid ResourceTypeId { get; set; }

        public bool HasScba { get; set; }

        public Guid? SymbolId { get; set; }

        /// <summary>
        /// Part of ICsvImportContractWithRowNumber. No method of this class reads or sets it.
        /// </summary>
        public int? CsvImportFileRowNumber { get; set; }

        public PersonnelFormInputContract() { }

        public PersonnelFormInputContract(DomainModel.Entitites.Personnel personnel)
        {
            FillFromEntity(personnel);
        }

        /// <summary>
        /// Both names go into one key list, so the key is the first and last name taken together. A
        /// new entry with no Id sends Guid.Empty.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? Guid.Empty, new List<string>
            {
                FirstName,
                LastName
            });
        }

        public DomainModel.Entitites.Personnel GetEntity(DomainModel.Entitites.Personnel entity = null)
        {
            // A new entity is made when none is passed. Id and CsvImportFileRowNumber are not
            // copied onto it.
            entity ??= new();
            entity.FirstName = FirstName;
            entity.LastName = LastName;
            entity.ServiceType = ServiceType;
            entity.ResourceTypeId = ResourceTypeId;
            entity.HasScba = HasScba;
            entity.SymbolId = SymbolId;
            return entity;
        }

        public void FillFromEntity(DomainModel.Entitites.Personnel entity)
        {
            Id = entity.Id;
            FirstName = entity.FirstName;
            LastName = entity.LastName;
            ServiceType = entity.ServiceType;
            ResourceTypeId = entity.ResourceTypeId;
            HasScba = entity.HasScba;
            SymbolId = entity.SymbolId;
        }
    }
}
