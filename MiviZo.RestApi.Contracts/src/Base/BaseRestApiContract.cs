using System;

namespace MiviZo.RestApi.Contracts.Base;

/// <summary>
/// Base for stored entities: an internal Guid and an optional external id.
/// </summary>
public abstract class BaseRestApiContract
{
    /// <summary>
    /// Id
    /// </summary>
    public Guid Id { get; set; }
    
    /// <summary>
    /// External Id
    /// </summary>
    public string? ExternalId { get; set; }
}
