/*
 * Links a user to a department station with an IsMain flag; both foreign keys are non-nullable
 * Guids bound to their navigation properties through ForeignKey.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("ResourceTypeDepartmentStation")]
    public class ResourceTypeDepartmentStation : SitedEntity
    {
        public bool IsMain { get; set; }

        [ForeignKey("User")]
        public Guid UserId { get; set; }

        public User User { get; set; }

        [ForeignKey("DepartmentStation")]
        public Guid DepartmentStationId { get; set; }

        public DepartmentStation DepartmentStation { get; set; }
    }
}
