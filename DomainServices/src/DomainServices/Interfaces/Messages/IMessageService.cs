/*
 * Covers the message form and sending: reading the form and its receivers and senders for a
 * mission, adding regular, API and initial messages, and reading the message user configuration.
 * Receiver and sender lookups take an optional department or department station id.
 */
using System.Linq.Expressions;
using Contracts.Messages;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Messages;

public interface IMessageService
{
    Task<GetMessageFormContract> GetForm(Guid missionId, Guid roleId);
    Task<AddMessageResultContract> AddMessage(AddMessageContract addMessageContract);
    Task<AddOperationResultContract> AddApiMessage(AddApiMessageContract addMessageContract);

    Task<GetMessageFormReceiversContract> GetReceivers(Guid missionId, Guid? departmentId);

    Task<GetMessageFormSendersContract> GetSenders(Guid missionId, Guid? departmentStationId);

    Task<MessageUserConfiguration> GetConfiguration();

    /// <summary>
    /// Builds a message filter from a base predicate, a list of filter strings and the isSender
    /// flag. The filter is returned as an expression tree rather than a compiled delegate.
    /// </summary>
    Expression<Func<Message, bool>> CreateRoleDepartmentFilter(Expression<Func<Message, bool>> predicate, List<string> filters, bool isSender);
    Task AddInitialMessage(AddInitalMessageContract contract);
    
    //Video documentation
    Task<GetMessageFormReceiversContract> GetVideoDokumentationReceivers(Guid missionId, Guid? departmentId);
}
