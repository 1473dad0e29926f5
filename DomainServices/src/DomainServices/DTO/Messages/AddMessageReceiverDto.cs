/*
 * Describes one receiver of a new message by optional ids plus free text; any combination may be
 * null, since nothing here checks them.
 */
namespace DomainServices.Dto.Messages
{
    public class AddMessageReceiverDto
    {
        public Guid? RoleId { get; set; }
        public Guid? MissionResourceId { get; set; }
        public Guid? OrganogramAreaId { get; set; }
        public Guid? ReceiverGroupId { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid? MissionId { get; set; }
        public string? Text { get; set; }
        public Guid? SenderDepartmentId { get; set; }
    }
}
