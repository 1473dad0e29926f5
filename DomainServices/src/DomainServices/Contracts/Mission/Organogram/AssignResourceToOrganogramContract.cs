/*
 * Names, by id, the resource to assign to an organogram.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class AssignResourceToOrganogramContract
    {
        public Guid ResourceId { get; set; }
    }
}
