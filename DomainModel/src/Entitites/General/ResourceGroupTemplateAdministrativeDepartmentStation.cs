/*
 * Links a resource group template to an administrative department station, taking the station id
 * and navigation from the shared base class.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.General
{
    /// <summary>
    /// <see cref="EntityAdministrativeDepartmentStationBase"/> for resource group template.
    /// </summary>
    [Table("ResourceGroupTemplateAdministrativeDepartmentStation")]
    public class ResourceGroupTemplateAdministrativeDepartmentStation : EntityAdministrativeDepartmentStationBase
    {
        /// <summary>
        /// Foreign key to the linked template.
        /// </summary>
        public Guid ResourceGroupTemplateId { get; set; }
        public ResourceGroupTemplate ResourceGroupTemplate { get; set; }
    }
}
