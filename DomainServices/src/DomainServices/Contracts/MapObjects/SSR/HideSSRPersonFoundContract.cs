/*
 * Identifies one found person to hide: the SSR result id plus that person's index.
 */
using Common.Attributes.Validation;
using System;

namespace DomainServices.Contracts.MapObjects.SSR;

public class HideSSRPersonFoundContract
{
    [TranslatedRequired]
    public Guid SSRResultId { get; set; }
    [TranslatedRequired]
    public int? PersonIndex { get; set; }
}
