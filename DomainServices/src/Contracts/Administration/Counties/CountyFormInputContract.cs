/*
 * Maps county form data to and from the County entity. Name is the only field written back, and it
 * is also the only value in the duplicate-check key.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System;
using System.Collections.Generic;

namespace Contracts.Administration.Counties
{
    public class CountyFormInputContract : IFormInputContract, IConvertableToEntity<Entitites.County>, IFillableFromEntity<Entitites.County>
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }

        public CountyFormInputContract(Entitites.County county)
        {
            FillFromEntity(county);
        }

        public CountyFormInputContract()
        {
        }

        /// <summary>
        /// A null argument creates a new County. Id is never written, so an existing entity keeps
        /// its Id.
        /// </summary>
        public Entitites.County GetEntity(Entitites.County? entity = null)
        {
            entity ??= new Entitites.County();

            entity.Name = Name;

            return entity;
        }

        public void FillFromEntity(Entitites.County entity)
        {
            Id = entity.Id;
            Name = entity.Name;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // A null Id becomes the default Guid.
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Name });
        }
    }
}
