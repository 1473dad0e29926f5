/*
 * Flattens an Address into a display row that holds the names and ids of its city, county and
 * district.
 */
using System;

namespace Contracts.Administration.Addresses
{
    public class AddressesContract
    {
        public Guid Id { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public Guid? CityId { get; set; }
        public string County { get; set; }
        public Guid? CountyId { get; set; }
        public string District { get; set; }
        public Guid? DistrictId { get; set; }

        public AddressesContract(Entitites.Address address)
        {
            Id = address.Id;
            Street = address.Street;
            StreetNumber = address.StreetNumber;
            ZipCode = address.ZipCode;
            // Names use null-conditional access, so a null City, County or District navigation
            // gives a null name while the matching id is still copied. For example, CityId is set
            // even when City is null.
            City = address.City?.Name;
            County = address.County?.Name;
            District = address.District?.Name;
            DistrictId = address.DistrictId;
            CountyId = address.CountyId;
            CityId = address.CityId;

        }

    }
}
