/*
 * Carries address form data between the form and the Address entity. The entity constructor fills
 * the contract through FillFromEntity, GetEntity writes the values back, and
 * GetUniqueValueContract supplies the values checked for duplicates. Id flows only from the entity
 * to the contract, never back.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System;
using System.Collections.Generic;

namespace Contracts.Administration.Addresses
{
    public class AddressFormInputContract : IFormInputContract, IConvertableToEntity<Entitites.Address>, IFillableFromEntity<Entitites.Address>
    {
        public Guid? Id { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public Guid CityId { get; set; }
        public Guid CountyId { get; set; }
        public Guid? DistrictId { get; set; }


        /// <summary>
        /// Copies every field, including Id, from the given entity.
        /// </summary>
        public AddressFormInputContract(Entitites.Address address)
        {
            FillFromEntity(address);
        }
        public AddressFormInputContract()
        {

        }

        /// <summary>
        /// With no entity, a new Address is created; otherwise the passed entity is changed in
        /// place and returned. Id keeps whatever the entity holds. DistrictId may be null, while
        /// CityId and CountyId always receive a Guid.
        /// </summary>
        public Entitites.Address GetEntity(Entitites.Address? entity = null)
        {
            entity ??= new Entitites.Address();
            entity.Street = Street;
            entity.StreetNumber = StreetNumber;
            entity.ZipCode = ZipCode;
            entity.CityId = CityId;
            entity.CountyId = CountyId;
            entity.DistrictId = DistrictId;

            return entity;
        }

        public void FillFromEntity(Entitites.Address entity)
        {
            Id = entity.Id;
            Street = entity.Street;
            StreetNumber = entity.StreetNumber;
            ZipCode = entity.ZipCode;
            CityId = entity.CityId;
            CountyId = entity.CountyId;
            DistrictId = entity.DistrictId;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // Uniqueness is keyed on Street and StreetNumber. Two addresses on the same street with different
            // numbers have different keys.
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Street, StreetNumber });
        }
    }
}
