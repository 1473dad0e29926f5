/*
 * Site-scoped entity stored in the Filter table. It holds a named definition of a given filter
 * type, tied to one department station that its non-nullable key makes required.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entities
{
    [Table("Filter")]
    public class Filter : SitedEntity
    {
        public string Name { get; set; }
        public string Definition { get; set; }
        public FilterTypeEnum Type { get; set; }
        public DepartmentStation DepartmentStation { get; set; }
        public Guid DepartmentStationId { get; set; }
    }
}
