/*
 * Change event with no data beyond what ChangeEventBase supplies.
 */
namespace DomainModel.ChangeEvents
{
    public class DocumentArchiveChangedEvent : ChangeEventBase
    {
    }
}
