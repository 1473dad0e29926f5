/*
 * Holds a role's id and its optional name and short description as a settable shape with no logic.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class ResourceTypeRoleContract
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        public string? ShortDescription { get; set; }
    }
}
