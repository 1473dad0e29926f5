/*
 * Answers a request for a map with the map id and an acceptance flag.
 */
using System;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Maps;

public class RespondMapRequestContract
{   
    [TranslatedRequired]
    public Guid? MapId { get; set; }

    [TranslatedRequired]
    public bool? IsAccepted { get; set; }
}
