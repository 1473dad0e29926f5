/*
 * Links a user to a department station. IsMain flags the link, and nothing in this class limits
 * how many of a user's links carry it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("UserDepartmentStation")]
    public class UserDepartmentStation : SitedEntity
    {
        public bool IsMain { get; set; }

        [ForeignKey(nameof(User))]
        public Guid UserId { get; set; }
        public User User { get; set; }

        [ForeignKey(nameof(DepartmentStation))]
        public Guid DepartmentStationId { get; set; }
        public DepartmentStation DepartmentStation { get; set; }

    }
}
