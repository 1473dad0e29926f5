/*
 * Carries a district's form input, maps it to and from the District entity and supplies the values
 * checked for uniqueness.
 */
using System;
using System.Collections.Generic;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.Districts
{
    public class DistrictFormInputContract : IFormInputContract, IConvertableToEntity<District>, IFillableFromEntity<District>
    {
        public Guid? Id { get; set; }

        public string Name { get; set; }

        #region Methods

        public DistrictFormInputContract()
        {
        }

        public DistrictFormInputContract(District district)
        {
            FillFromEntity(district);
        }

        /// <summary>
        /// Sets only Name, so an entity created here does not receive this contract's Id, and a
        /// given entity keeps its own.
        /// </summary>
        public District GetEntity(District entity = null)
        {
            if (entity == null)
            {
                entity = new District();
            }

            entity.Name = Name;

            return entity;
        }

        /// <summary>
        /// entity must not be null.
        /// </summary>
        public void FillFromEntity(District entity)
        {
            Id = entity.Id;
            Name = entity.Name;
        }

        /// <summary>
        /// Uniqueness rests on Name alone, with Guid.Empty when Id is null.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { Name });
        }

        #endregion
    }
}
