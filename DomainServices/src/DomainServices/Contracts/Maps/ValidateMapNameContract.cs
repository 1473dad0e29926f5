/*
 * Asks whether a map name is valid within a mission; both values are marked required.
 */
using System;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Maps;

public class ValidateMapNameContract
{
    [TranslatedRequired]
    public string Name { get; set; }
    
    [TranslatedRequired]
    public Guid MissionId { get; set; }
}
