/*
 * Updates single properties of a message, and each call returns an operation result. The situation
 * report, press release, news and favourite flags share one flag contract. Location, hiding and
 * the sent or not-delivered status have their own inputs, and the two status updates need only the
 * message id.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Messages;

public interface IMessagePropertyService
{
    Task<OperationResultContract> UpdateSituationReportFlag(MessageFlagUpdateContract updateContract);

    Task<OperationResultContract> UpdatePressReleaseFlag(MessageFlagUpdateContract updateContract);
    
    Task<OperationResultContract> UpdateNewsMessageFlag(MessageFlagUpdateContract updateContract);

    Task<OperationResultContract> UpdateFavouriteMessageFlag(MessageFlagUpdateContract updateContract);

    Task<OperationResultContract> UpdateMessageLocation(MessageLocationUpdateContract updateContract);

    Task<OperationResultContract> HideMessage(MessageDeleteContract contract);

    Task<OperationResultContract> UpdateMessageStatusAsSent(Guid messageId);

    Task<OperationResultContract> UpdateMessageStatusAsNotDelivered(Guid messageId);
}
