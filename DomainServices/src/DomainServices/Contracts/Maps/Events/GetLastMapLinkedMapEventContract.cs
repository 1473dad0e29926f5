/*
 * Query for the latest linked-map event between two maps, with all three fields marked
 * TranslatedRequired.
 */
using Common.Attributes.Validation;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class GetLastMapLinkedMapEventContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public Guid? LinkedMapId { get; set; }
    [TranslatedRequired]
    public string JsonData { get; set; }
}
