/*
 * Declares stream operations for a resource: one stream upsert, then reads, adds, updates and
 * deletes of stream URLs. Most of these are overloaded so that the owning resource is given either
 * by its Guid or by an external id string.
 */
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Resources;

/// <summary>
/// Handles resource stream operation - getting, adding, editing, deleting
/// </summary>
public interface IResourceStreamService
{
    Task UpsertResourceStream(Guid resourceId, ResourceStreamAddEditContract streamAddEditContract);
    Task<List<ResourceStreamUrlRestApiContract>> GetStreamUrls(Guid resourceId);
    Task<List<ResourceStreamUrlRestApiContract>> GetStreamUrls(string externalId);
    Task<ResourceStreamUrlRestApiContract> GetStreamUrl(Guid id, Guid resourceStreamUrlId);
    Task<ResourceStreamUrlRestApiContract> GetStreamUrl(Guid resourceId, string externalId);
    Task<AddOperationResultContract> AddStreamUrl(Guid resourceId, ResourceStreamUrlRestApiContract contract);
    Task<AddOperationResultContract> AddStreamUrl(string externalResourceId, ResourceStreamUrlRestApiContract contract);
    /// <summary>
    /// This overload takes no separate resource argument; it uses the AddEdit contract with an
    /// optional creation timestamp.
    /// </summary>
    Task<AddOperationResultContract> AddStreamUrl(ResourceStreamUrlAddEditRestApiContract contract, DateTime? dateCreated);
    Task<OperationResultContract> UpdateStreamUrl(Guid resourceId, ResourceStreamUrlRestApiContract contract);
    Task<OperationResultContract> UpdateStreamUrl(string externalResourceId, ResourceStreamUrlRestApiContract contract);
    /// <summary>
    /// Same shape as the matching add overload, with an optional modification timestamp.
    /// </summary>
    Task<OperationResultContract> UpdateStreamUrl(ResourceStreamUrlAddEditRestApiContract contract, DateTime? dateModified);
    Task<OperationResultContract> DeleteStreamUrl(Guid resourceId, Guid resourceStreamUrlId);
    /// <summary>
    /// Both delete overloads take the resource as a Guid; the second argument picks the stream URL
    /// by Guid or by string.
    /// </summary>
    Task<OperationResultContract> DeleteStreamUrl(Guid resourceId, string externalId);
}
