/*
 * Carries mission and mission template Guids, plus an optional id, creation date and parent id
 * that stay null when unset.
 */
namespace DomainServices.Contracts.Templates
{
    public class AddOrganogramTemplateMissionContract
    {
        public Guid? Id { get; set; }
        public DateTime? DateCreated { get; set; }
        public Guid MissionId { get; set; }
        public Guid MissionTemplateId { get; set; }
        public Guid? ParentId { get; set; }
    }
}
