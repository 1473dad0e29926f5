/*
 * Form model for a landmark object type that copies its fields to and from the LandmarkObjectType
 * entity. The entity constructor reads an entity into the properties through FillFromEntity.
 * GetEntity writes the properties back onto a given entity or onto a new one.
 * GetUniqueValueContract supplies Id and Name for uniqueness checks.
 */
using System;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.ObjectManagement
{
    public class LandmarkObjectTypeFormInputContract : IFormInputContract, IConvertableToEntity<LandmarkObjectType>, IFillableFromEntity<LandmarkObjectType>
    {
        public Guid? Id { get; set; }
        public Guid? CategoryId { get; set; }
        public string Name { get; set; }
        public DateTime? DeleteDate { get; set; }

        [TranslatedRequired]
        public Guid SymbolId { get; set; }
        public SystemLandmarkObjectTypeEnum? SystemType { get; set; }
        public string ExternalId { get; set; }
        public bool IsPredefined { get; set; }

        public LandmarkObjectTypeFormInputContract()
        {
            
        }

        public LandmarkObjectTypeFormInputContract(LandmarkObjectType landmarkObjectType)
        {
            FillFromEntity(landmarkObjectType);
        }

        /// <summary>
        /// An unsaved form has no Id and sends Guid.Empty in its place, together with Name as the
        /// only value.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? Guid.Empty, new List<string>
            {
                Name
            });
        }

        /// <summary>
        /// Vytvori novy objekt a naplni ho daty.
        /// </summary>
        /// <returns>Novy objekt</returns>
        public LandmarkObjectType GetEntity(LandmarkObjectType entity = null)
        {
            // A new entity is made when none is passed, so the same method serves both creating
            // and updating. Id and IsPredefined are never written back to the entity.
            entity ??= new();
            entity.Name = Name;
            entity.DeleteDate = DeleteDate;
            entity.SymbolId = SymbolId;
            entity.SystemType = SystemType;
            entity.ExternalId = ExternalId;
            entity.CategoryId = CategoryId;
            return entity;
        }

        /// <summary>
        /// Naplni instanci modelu daty z jiz existujÃ­cÃ­ho objektu.
        /// </summary>
        public void FillFromEntity(LandmarkObjectType entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            SymbolId = entity.SymbolId;
            DeleteDate = entity.DeleteDate;
            SystemType = entity.SystemType;
            ExternalId = entity.ExternalId;
            CategoryId = entity.CategoryId;
            // IsPredefined is read from the entity's SkipInitialSynchronization flag. GetEntity
            // does not copy it back, so changing it on the form leaves the entity unchanged.
            IsPredefined = entity.SkipInitialSynchronization;
        }
    }
}
