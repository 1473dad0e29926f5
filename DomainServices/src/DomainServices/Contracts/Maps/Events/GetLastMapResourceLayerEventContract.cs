using Common.Attributes.Validation;
using System;

namespace DomainServices.Contracts.Maps.Events;

/// <summary>
/// Use this one when requesting MapResourcelayer events from system/server
/// </summary>
public class GetLastMapResourceLayerEventContract
{
    /// <summary>
    /// Only the map is required, since no client id is involved.
    /// </summary>
    [TranslatedRequired]
    public Guid? MapId { get; set; }
}
