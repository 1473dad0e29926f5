/*
 * Extends the mission-scoped base service for resource groups with two updates, for a group's
 * position and its FMS status. Each takes a single request contract.
 */
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IMissionResourceGroupRestApiService : IBaseMissionRestApiService<MissionResourceGroupRestApiContract>
{
    Task<OperationResultContract> UpdateGroupPosition(UpdateGroupResourcePositionRequest contract);
    Task<OperationResultContract> UpdateGroupFmsStatus(UpdateGroupFmsStatusRequest contract);
}
