/*
 * Declares hiding a message alone or across its group, with an optional role id, returning
 * operation results.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate;

internal interface IMessageUpdateStatusAsHiddenFlagSubservice
{
    Task<OperationResultContract> UpdateStatusAsHiddenForMessageGroup(Guid messageId, Guid? roleId);

    Task<OperationResultContract> UpdateStatusAsHidden(Guid messageId, Guid? roleId);
}
