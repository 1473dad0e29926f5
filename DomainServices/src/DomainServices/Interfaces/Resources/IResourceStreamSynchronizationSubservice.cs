/*
 * Declares publishing add, edit and delete events for resource stream URLs. Each call carries the
 * stream URL id, a timestamp and a site id, and add and edit also pass the REST API contract.
 */
using MiviZo.RestApi.Contracts.Resource;

namespace DomainServices.Interfaces.Resources;

public interface IResourceStreamSynchronizationSubservice
{
    Task PublishAddResourceStreamUrlEvent(ResourceStreamUrlAddEditRestApiContract addContract, Guid resourceStreamUrlId, DateTime dateCreated, Guid siteId);
    Task PublishEditResourceStreamUrlEvent(ResourceStreamUrlAddEditRestApiContract editContract, Guid resourceStreamUrlId, DateTime dateModified, Guid siteId);
    Task PublishDeleteResourceStreamUrlEvent(Guid resourceStreamUrlId, Guid resourceId, DateTime dateDeleted, Guid siteId);
}
