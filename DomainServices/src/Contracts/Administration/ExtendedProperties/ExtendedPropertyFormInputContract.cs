/*
 * Converts extended property form and CSV import data to and from the ExtendedProperty entity.
 * GetEntity rebuilds the entity's values from PossibleValues, and a second class gives a read view
 * of the same entity.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using System;
using System.Collections.Generic;

namespace Contracts.Administration.ExtendedProperties
{
    public class ExtendedPropertyFormInputContract : IFormInputContract, IConvertableToEntity<Entitites.ExtendedProperty>, IFillableFromEntity<Entitites.ExtendedProperty>, ICsvImportContractWithRowNumber
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public Guid? Id { get; set; }
        public List<string> PossibleValues { get; set; } = new List<string>();
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// FillFromEntity and GetEntity never touch this value, so it stays null on contracts built
        /// from an entity.
        /// </summary>
        public int? CsvImportFileRowNumber { get; set; }

        public ExtendedPropertyFormInputContract()
        {
        }

        public ExtendedPropertyFormInputContract(Entitites.ExtendedProperty property)
        {
            FillFromEntity(property);
        }

        public void FillFromEntity(Entitites.ExtendedProperty entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            Type = entity.Type;
            DeleteDate = entity.DeleteDate;
            // No new list is built here; the contract holds whatever list the entity's property
            // returns.
            PossibleValues = entity.PossibleValues;
        }

        public Entitites.ExtendedProperty GetEntity(Entitites.ExtendedProperty? entity = null)
        {
            if (entity == null) entity = new Entitites.ExtendedProperty();

            // Unlike the other form contracts in this code, Id is written here: a null Id sets the
            // entity's Id to Guid.Empty.
            entity.Id = Id ?? Guid.Empty;
            entity.Name = Name;
            entity.Type = Type;
            entity.DeleteDate = DeleteDate;

            // ClearValues runs before the loop, so each GetEntity call first resets the entity's
            // values and then adds each PossibleValues entry through Add. For example, ["A","B"]
            // leads to Add("A") and then Add("B").
            entity.ClearValues();

            foreach (var value in PossibleValues)
            {
                entity.Add(value);
            }

            return entity;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Name });
        }
    }

    /// <summary>
    /// Read model of an ExtendedProperty with its Id, Name, Type and possible values, all taken
    /// from the entity in the constructor.
    /// </summary>
    public class GetExtendedPropertyContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Type Type { get; set; }
        public List<string> PossibleValues { get; set; } = new List<string>();

        public GetExtendedPropertyContract(Entitites.ExtendedProperty extendedProperty)
        {
            Id = extendedProperty.Id;
            Name = extendedProperty.Name;
            PossibleValues = extendedProperty.PossibleValues;
            Type = extendedProperty.Type;
        }
    }
}
