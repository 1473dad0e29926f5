using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.General
{
    /// <summary>
    /// People with Administrative access can add Resource to specific category (e.g. MissionResource of Mission) 
    /// of specific DepartmentStation (for other DepartmentStation the Resource of other category can be specified).
    /// This list's values get added when Administrator is creating Resource for the mission.
    /// </summary>
    [Table("ResourceAdministrativeDepartmentStation")]
    public class ResourceAdministrativeDepartmentStation : EntityAdministrativeDepartmentStationBase
    {
        /// <summary>
        /// Ties one resource to one administrative department station. Several of these rows let
        /// the same resource appear for different stations.
        /// </summary>
        public Guid ResourceId { get; set; }
        public Resource Resource { get; set; }
    }
}
