/*
 * Queued job item asking for a number to be assigned to a message at a site, optionally with a
 * global number already supplied.
 */
using System;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Container.MessageNumbering;

public class AssignMessageNumberRequestDto : BaseJobItemDto
{
    public Guid MessageId { get; private set; }
    public DateTime CreateDate { get; private set; }
    public string? GlobalNumber { get; private set; }
    public Guid KeyId { get; private set; }

    public AssignMessageNumberRequestDto(Guid messageId, Guid siteId) : base(siteId)
    {
        MessageId = messageId;
        // Uses local time, not UTC.
        CreateDate = DateTime.Now;
        // Without a global number, the key is the message id, so repeated requests for the same
        // message share one key.
        KeyId = messageId;
    }

    public AssignMessageNumberRequestDto(Guid messageId, Guid siteId, string globalNumber) : this(messageId, siteId)
    {
        GlobalNumber = globalNumber;
        // With a global number, a fresh Guid makes each such request a distinct key.
        KeyId = Guid.NewGuid();
    }

    public override Guid GetKeyId()
    {
        return KeyId;
    }
}
