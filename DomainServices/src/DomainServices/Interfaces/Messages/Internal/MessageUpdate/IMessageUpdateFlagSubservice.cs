/*
 * Declares flag updates for one message or its whole group, each taking a nullable role id and the
 * new boolean value.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Dto.Messages;

namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate;

public interface IMessageUpdateFlagSubservice
{
    Task<OperationResultContract> UpdateFlagValueForMessageGroup(Guid messageId, Guid? roleId, bool flagValue);

    Task<OperationResultContract> UpdateFlagValue(Guid messageId, Guid? roleId, bool flagValue);

    /// <summary>
    /// A permission check callers can run before either update method.
    /// </summary>
    Task<bool> CanUpdateFlag(Guid? roleId);
}
