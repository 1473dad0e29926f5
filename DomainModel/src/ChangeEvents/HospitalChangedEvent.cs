/*
 * Change event carrying a list of landmark object identifiers for the affected objects.
 */
namespace DomainModel.ChangeEvents
{
    public class HospitalChangedEvent : ChangeEventBase
    {
        public List<Guid> LandmarkObjectId { get; set; }
    }
}
