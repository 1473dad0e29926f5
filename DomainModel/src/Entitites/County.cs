/*
 * County dictionary entry stored in Counties, listing its cities, districts and addresses, each
 * starting as an empty list.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entitites
{
    [Table("Counties")]
    public class County : DictionaryItem
    {
        public List<City> Cities { get; set; } = [];
        public List<District> Districts { get; set; } = [];
        public List<Address> Addresses { get; set; } = [];
    }
}
