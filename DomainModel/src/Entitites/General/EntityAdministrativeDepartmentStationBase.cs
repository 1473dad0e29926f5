using DomainModel.Common.Entities.Abstractions;
// (USINGS_END)


namespace DomainModel.Entitites.General
{
    /// <summary>
    /// Base for the link tables that attach an entity to the department station that administers
    /// it. Subclasses add the foreign key of the linked entity.
    /// </summary>
    public abstract class EntityAdministrativeDepartmentStationBase : SitedEntity
    {
        /// <summary>
        /// Foreign key behind AdministrativeDepartmentStation.
        /// </summary>
        public Guid AdministrativeDepartmentStationId { get; set; }

        /// <summary>
        /// Department of value that is added to list.
        /// </summary>
        /// <remarks>
        /// Only one value can be added to list per DepartmentStation.
        /// Unique constraint: "DepartmentStationId".
        /// </remarks>
        public DepartmentStation AdministrativeDepartmentStation { get; set; }
    }
}
