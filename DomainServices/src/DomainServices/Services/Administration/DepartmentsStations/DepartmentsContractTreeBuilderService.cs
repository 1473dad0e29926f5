using DomainModel.Entitites;
using Services.CommonServices;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using Interfaces.CommonServices;
using DomainServices.Contracts.Administration.Roles;

namespace DomainServices.Services.Administration.DepartmentsStations;

/// <summary>
/// Creates a tree from the DepartmentStation entities. Each node wraps one entity and contains collection
/// of trees of sub-nodes
/// </summary>
public class DepartmentsContractTreeBuilderService
    : TreeBuilderService<DepartmentStation, DepartmentsContract>
{
    /// <summary>
    /// All tree building comes from the base class; this type only fixes the entity and contract
    /// types and takes the creator that turns each station into a node contract.
    /// </summary>
    public DepartmentsContractTreeBuilderService(IObjectCreatorService<DepartmentStation, DepartmentsContract> objectCreatorService)
        : base(objectCreatorService)
    { }
}
