using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using System.ComponentModel.DataAnnotations;
using Common;

namespace DomainServices.Contracts.Messages;

/// <summary>
/// Request to change a message's processing status.
/// </summary>
public class MessageStatusProcessingContract : IValidatableObject
{
    public Guid MessageId { get; set; }
    
    public Guid MissionId { get; set; }
    
    public Guid? RoleId { get; set; }

    /// <summary>
    /// Email sender of the message
    /// </summary>
    public string EmailSender { get; set; }
    
    /// <summary>
    /// If message are being executed as result of receiving message from email sender, we need to handle things a bit differently, and ignore role filter (by passing RoleId )
    /// </summary>
    public bool IsExecutedAsResultOfReceivingEmail { get; set; }

    public MessageProcessingStatusEnum MessageProcessingStatus { get; set; }
    
    public string MessageProcessingText { get; set; }
    
    public AssignMessageToMissionSynchronizationContract AssignMessageToMissionSynchronizationData { get; set; }
    
    public List<FormFileContract> Attachments { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // A role is required unless the change comes from a received email, where no role filter
        // is used.
        if (!RoleId.HasValue && !IsExecutedAsResultOfReceivingEmail)
        {
            yield return new ValidationResult(new ValidationErrorTranslation()
            {
                TranslationKey = "Message_RoleCouldNotBeEmpty"
            }.ToString());
        }
    }
}
