using Common.Attributes.Validation;
using System;

namespace DomainServices.Contracts.Maps.Events;

/// <summary>
/// Use this one when requesting MapLayer events from system/server
/// </summary>
public class GetLastMapLayerEventContract
{
    /// <summary>
    /// Both ids are required, so the lookup covers a single client's layer on a map.
    /// </summary>
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public Guid? ClientId { get; set; }
}
