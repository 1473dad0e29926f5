/*
 * Carries a processing-status change for one message in a mission, with optional role and text;
 * both ids default to Guid.Empty.
 */
namespace BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;

public class PostMessageProcessingUpdate
{
    public Guid MessageId { get; set; } = Guid.Empty;
    public Guid MissionId { get; set; } = Guid.Empty;
    public Guid? RoleId { get; set; } = null;
    public MessageProcessingStatusEnum MessageProcessingStatus { get; set; } = 0;
    public string? MessageProcessingText { get; set; } = null;
}
