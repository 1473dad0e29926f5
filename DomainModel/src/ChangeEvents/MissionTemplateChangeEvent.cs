/*
 * Change event naming affected mission templates by identifier.
 */
namespace DomainModel.ChangeEvents
{
    public class MissionTemplateChangeEvent : ChangeEventBase
    {
        public List<Guid> TemplateIds { get; set; }
    }
}
