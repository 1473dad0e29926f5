/*
 * Combines the base write and read services for video stream URLs with deletes by Guid or external
 * id, a lookup by external id, and two clearing members.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IVideoStreamUrlRestApiService : IBaseRestApiService<VideoStreamUrlRestApiContract>, IBaseGetRestApiService<VideoStreamUrlRestApiContract>
{
    Task<OperationResultContract> DeleteById(Guid id);
    Task<OperationResultContract> DeleteByExternalId(string externalId);
    Task<VideoStreamUrlRestApiContract> GetByExternalId(string externalId);
    Task<OperationResultContract> ClearStreamList(string prefix);
    Task<OperationResultContract> ClearAllUrls();
}
