/*
 * Moves city form data to and from the City entity and supplies the duplicate-check key.
 * Constructing from an entity runs FillFromEntity, and GetEntity applies the values to a new or
 * existing entity.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System;
using System.Collections.Generic;

namespace Contracts.Administration.City
{
    public class CityFormInputContract : IFormInputContract, IConvertableToEntity<Entitites.City>, IFillableFromEntity<Entitites.City>
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string ZipCode { get; set; }
        public Guid? CountyId { get; set; }

        public CityFormInputContract()
        {
        }

        public CityFormInputContract(Entitites.City city)
        {
            FillFromEntity(city);
        }

        /// <summary>
        /// Only Name forms the key, so two cities with the same name clash even when their ZipCode
        /// differs. A null Id is passed as the default Guid.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Name });
        }

        /// <summary>
        /// A null entity creates a new City. Name, ZipCode and CountyId are written to the entity.
        /// </summary>
        public Entitites.City GetEntity(Entitites.City? entity = null)
        {
            // Id is never assigned, so an existing entity keeps its own Id.
            entity ??= new Entitites.City();

            entity.Name = Name;
            entity.ZipCode = ZipCode;
            entity.CountyId = CountyId;

            return entity;
        }

        /// <summary>
        /// Id, Name, ZipCode and CountyId are read.
        /// </summary>
        public void FillFromEntity(Entitites.City entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            ZipCode = entity.ZipCode;
            CountyId = entity.CountyId;
        }
    }
}
