/*
 * Summary of the sent message linked to a storybook entry: id, text, type and subtype names,
 * level, optional status, viewed flag, and receiver and sender texts.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class StorybookSentMessageContract
{
    public Guid Id { get; set; }
    public string? Text { get; set; }
    public string? MessageTypeName { get; set; }
    public string? MessageSubTypeName { get; set; }
    public int Level { get; set; }
    public MessageStatusEnum? Status { get; set; }
    public bool IsViewed { get; set; }
    public string? ReceiverText { get; set; }
    public string? SenderText { get; set; }
}
