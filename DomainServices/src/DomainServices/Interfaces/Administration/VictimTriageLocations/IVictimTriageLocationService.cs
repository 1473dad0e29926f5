/*
 * Assembles the victim triage location service from the shared synchronized, add, edit, uniqueness
 * and export contracts. It adds a synchronous GetAll, a nullable id lookup by name and a
 * synchronous existence check.
 */
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.VictimTriageLocations;

public interface IVictimTriageLocationService : ISynchronizedAdministrativeEntityService<VictimTriageLocationFormInputContract, VictimTriageLocationFormInputContract, ListIdsContract>,
    IAddableEntityService<VictimTriageLocationFormInputContract>,
    IEditableEntityService<VictimTriageLocationFormInputContract>,
    IUniqueEntityService,
    IExportableEntityService<VictimTriageLocationFormInputContract>
{
    List<GetVictimTriageLocationContract> GetAll();
    Task<Guid?> GetIdByNameAsync(string s);
    bool Any(Guid id);

    /// <summary>
    /// Checks whether an order value is taken. excludeId is nullable for calls that have nothing to
    /// exclude.
    /// </summary>
    Task<bool> DoesOrderExist(int order, Guid? excludeId);

}
