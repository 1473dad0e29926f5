/*
 * One entered value of a contact entry, with an optional id.
 */
namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectContactEntryValueFormContract
    {
        public Guid? Id { get; set; }
        public string? EntryValue { get; set; }
    }
}
