/*
 * City dictionary entry with a zip code, optional county and district links, and its addresses.
 * The list starts empty, so a new instance never holds a null collection.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entitites
{
    [Table("City")]
    public class City : DictionaryItem
    {
        public string ZipCode { get; set; }

        public County County { get; set; }
        public Guid? CountyId { get; set; }
        public District District { get; set; }
        public Guid? DistrictId { get; set; }
        public List<Address> Addresses { get; set; } = [];
    }
}
