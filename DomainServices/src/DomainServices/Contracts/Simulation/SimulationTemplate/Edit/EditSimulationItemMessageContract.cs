/*
 * Edit input for a template message: type, priority, three texts, transport way, time, sender,
 * receiver, map location and attachment data, added to the base edit fields. Data annotation
 * validation calls Validate, which yields one result per broken rule, so a single submission can
 * report up to three errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Edit;

public class EditSimulationItemMessageContract : BaseEditSimulationItemContract, IValidatableObject
{
    public bool Completed { get; set; }
    public bool IsJoker { get; set; }
    public Guid? EventId { get; set; }

    /// <summary>
    /// Guid.Empty counts as no event. An EventId of Guid.Empty yields null, any other id is
    /// returned unchanged, and null stays null.
    /// </summary>
    public Guid? EventIdValue => EventId.HasValue && EventId.Value != Guid.Empty ? EventId : null;

    public bool ShowInTimeline { get; set; }
    public Guid? MessageTypeId { get; set; }
    public Guid? MessageSubTypeId { get; set; }
    public MessagePriorityEnum? Priority { get; set; }
    public string? Headline { get; set; }
    public string? Text1 { get; set; }
    public string? Text2 { get; set; }
    public string? Text3 { get; set; }
    public MessageTransportWayEnum? TransportWay { get; set; }
    public DateTime? MessageDateTime { get; set; }
    public string? Comment { get; set; }
    public bool NotUsed { get; set; }
    public AddMessageReceiverDto? Receiver { get; set; }
    public AddMessageSenderDto? Sender { get; set; }
    public Guid? ResponsibleRoleId { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public List<ValidateSimulationMessageDateResultContract>? ConfirmedValidationResults { get; set; }
    /// <summary>
    /// ShouldUpdateAttachments is a flag separate from the three attachment lists, and each of
    /// those lists may be null.
    /// </summary>
    public bool ShouldUpdateAttachments { get; set; }
    public IEnumerable<Guid>? DocumentArchiveFilesId { get; set; }
    public IEnumerable<IFormFile>? Files { get; set; }
    public List<FormFileWithIdSynchronizationContract>?  FilesForSynchronization { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // The text rule passes when any one of the three texts is non-empty. For example, Text1
        // null, Text2 empty and Text3 "x" raise no error.
        if (string.IsNullOrEmpty(Text1) && string.IsNullOrEmpty(Text2) && string.IsNullOrEmpty(Text3))
        {
            ValidationErrorTranslation translation = new()
            {
                TranslationKey = "AddSimulationMessageContract_TextRequired"
            };
            // Because yield return hands back one result and then resumes, the later checks still
            // run after an earlier one fails.
            yield return new ValidationResult($"{translation}");
        }

        // MessageTypeId must have a value; MessageSubTypeId has no such rule.
        if (!MessageTypeId.HasValue)
        {
            ValidationErrorTranslation translation = new()
            {
                TranslationKey = "AddSimulationMessageContract_MessageTypeRequired"
            };
            yield return new ValidationResult($"{translation}");
        }

        // A time is needed only for messages that are neither joker nor not used. With IsJoker
        // true and MessageDateTime null, no error is returned.
        if (!MessageDateTime.HasValue && !IsJoker && !NotUsed)
        {
            ValidationErrorTranslation translation = new()
            {
                TranslationKey = "AddSimulationMessageContract_MessageDateTimeRequired"
            };
            yield return new ValidationResult($"{translation}");
        }
    }
}
