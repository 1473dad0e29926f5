/*
 * Site-scoped, importable postal address. The non-nullable city and county keys make both links
 * required, while the nullable district key makes the district optional.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using System;

namespace Entitites
{
    public class Address : SitedEntity, IImportEntity
    {
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public City City { get; set; }
        public Guid CityId { get; set; }
        public County County { get; set; }
        public Guid CountyId { get; set; }
        public District District { get; set; }
        public Guid? DistrictId { get; set; }
    }
}
