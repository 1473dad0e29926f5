/*
 * Per-client list of map object visibility options, keyed by ClientId.
 */
using DomainServices.Contracts.MapObjects.Objects;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Maps.Events;

public class MapObjectItemsContract
{
    public Guid ClientId { get; set; }
    public List<MapObjectItemContract> ObjectVisibilityOptions { get; set; }
}
