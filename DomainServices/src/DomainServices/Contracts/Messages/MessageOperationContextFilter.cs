using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Messages;

/// <summary>
/// Filter for message operations; each parameter is used only if its ShouldBeApplied flag is set.
/// </summary>
public class MessageOperationContextFilter
{
    public MessageOperationContextFilterParameter<Guid> MessageId { get; set; }
    
    public MessageOperationContextFilterParameter<Guid?> ParentMessageId { get; set; }
    
    public MessageOperationContextFilterParameter<MessageCategoryEnum> MessageCategory { get; set; }
    
    public MessageOperationContextFilterParameter<Guid?> ReceiverRoleId { get; set; }
    
    public MessageOperationContextFilterParameter<Guid?> ReceiverDepartmentStationId { get; set; }
    
    public MessageOperationContextFilterParameter<Guid?> SenderRoleId { get; set; }
    
    public MessageOperationContextFilterParameter<Guid?> SenderDepartmentStationId { get; set; }
}

/// <summary>
/// Wrapper object for representing filter by given parameter
/// </summary>
public class MessageOperationContextFilterParameter<T>
{
    public T Value { get; set; }

    /// <summary>
    /// Gets or sets flag indicating if value should be applied in query. 
    /// It is helpful, and need by filter parameters that should be explicitly set to null if their values are not specified 
    /// (e.g. ParentMessageId).
    /// </summary>
    public bool ShouldBeApplied { get; set; }

    /// <summary>
    /// Applied by default, so a null value filters for null unless shouldBeApplied is false.
    /// </summary>
    public MessageOperationContextFilterParameter(T value, bool shouldBeApplied = true)
    {
        Value = value;
        ShouldBeApplied = shouldBeApplied;
    }
}
