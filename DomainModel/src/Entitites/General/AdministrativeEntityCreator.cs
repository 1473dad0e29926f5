using Common.Enums.EntityEnums;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.General
{
    /// <summary>
    /// Creator of administrative entity (or row of some table of administrative entity).
    /// </summary>
    [Owned]
    public class AdministrativeEntityCreator
    {
        /// <summary>
        /// These are stored as an owned type in the owning entity's table, so they have no key or
        /// table of their own.
        /// </summary>
        public SynchronizationRoleEnum SynchronizationRole { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// Nullable, so a creator may have no department station or admin subtype recorded.
        /// </summary>
        public Guid? CreatorDepartmentStationId { get; set; }
        public AdministratorUserSubtypeEnum? CreatorAdminType { get; set; }
    }
}
