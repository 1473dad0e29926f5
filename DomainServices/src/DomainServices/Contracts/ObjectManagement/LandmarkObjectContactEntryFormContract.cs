/*
 * Groups all values entered on a contact form under one contact entry type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectContactEntryFormContract
    {
        public LandmarkObjectContactEntryTypeEnum ContactEntryType { get; set; }
        public IEnumerable<LandmarkObjectContactEntryValueFormContract> EntryValues { get; set; } = default!;
    }
}
