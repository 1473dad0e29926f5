/*
 * Adds, edits and deletes blocked file extensions, lists all of them, and reports each change as
 * an operation result. DeleteMany removes a set of them given by a ListIdsContract.
 */
using DomainServices.Contracts.Administration.BlockedFileExtensions;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.BlockedFileExtensions;

public interface IBlockedFileExtensionService
{
    Task<OperationResultContract> Add(BlockedFileExtensionContract contract);
    Task<OperationResultContract> Edit(BlockedFileExtensionContract contract);
    Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract);
    Task<List<BlockedFileExtensionContract>> GetAll();
}
