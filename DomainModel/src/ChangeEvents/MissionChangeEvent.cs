/*
 * Change event naming one or more affected missions by identifier.
 */
namespace DomainModel.ChangeEvents
{
    public class MissionChangeEvent : ChangeEventBase
    {
        public List<Guid> MissionIds { get; set; }
    }
}
