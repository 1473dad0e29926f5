/*
 * MANV record management: listing with a nullable connected filter, lookup by id or external id,
 * add or update, connecting to a mission, and bulk delete with an optional deletion date.
 */
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Victims;

public interface IMANVService
{
    Task<List<AddEditMANVContract>> GetAll(bool? connected);
    Task<Guid?> GetMANVIdByExternalId(string externalId);
    Task<AddEditMANVContract> Get(Guid id);
    Task<AddEditMANVContract> Get(string externalId);
    Task<AddOperationResultContract> AddUpdate(AddEditMANVContract contract);
    /// <summary>
    /// Takes a nullable MANV id and a nullable external id, matching the two lookup paths above.
    /// </summary>
    Task<OperationResultContract> ConnectToMission(Guid missionID,  Guid? manvid, string? externalId);
    Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null);
}
