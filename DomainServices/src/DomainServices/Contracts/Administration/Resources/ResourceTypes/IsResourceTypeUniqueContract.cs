/*
 * Uniqueness check result: the flag, any duplicate's id, and whether that duplicate is deleted.
 */
namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class IsResourceTypeUniqueContract
    {
        public bool IsUnique { get; set; }
        public Guid? DuplicateId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
