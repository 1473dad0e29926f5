/*
 * Links one department station to one Active Directory group as a sited row. Each ForeignKey
 * attribute ties an Id property to the navigation declared just below it, so the key and the
 * loaded object describe the same link.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("DepartmentStationActiveDirectoryGroup")]
    [SimpleEntitySync]
    public class DepartmentStationActiveDirectoryGroup : SitedEntity
    {
        [ForeignKey(nameof(DepartmentStation))]
        public Guid DepartmentStationId { get; set; }
        public DepartmentStation DepartmentStation { get; set; }
        
        [ForeignKey(nameof(ActiveDirectoryGroup))]
        public Guid ActiveDirectoryGroupId { get; set; }
        public ActiveDirectoryGroup ActiveDirectoryGroup { get; set; }
    }
}
