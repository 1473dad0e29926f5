/*
 * Change event carrying only the affected mission's identifier.
 */
namespace DomainModel.ChangeEvents
{
    public class StorybookChangeEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
    }
}
