/*
 * Adds one add-or-update member, taking a logic contract and returning an add result, to the
 * filtered base service for missions.
 */
using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.FilterModels;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IMissionRestApiService : IBaseRestFilterApiService<MissionRestApiContract, MissionFilterModel>
{
    Task<AddOperationResultContract> AddUpdateFromAPILogic(LogicMissionRestApiContract contract);
}
