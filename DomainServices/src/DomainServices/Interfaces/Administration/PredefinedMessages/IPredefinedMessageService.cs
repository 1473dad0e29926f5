/*
 * Declares the service for predefined messages: the shared synchronized, add, edit, uniqueness and
 * export contracts over one form input contract, plus a grid read.
 */
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;

namespace DomainServices.Interfaces.Administration.PredefinedMessages;

public interface IPredefinedMessageService : ISynchronizedAdministrativeEntityService<FormPredefinedMessageInputContract, FormPredefinedMessageInputContract, ListIdsContract>,
	IAddableEntityService<FormPredefinedMessageInputContract>,
	IEditableEntityService<FormPredefinedMessageInputContract>,
	IUniqueEntityService, IExportableEntityService<FormPredefinedMessageInputContract>
{
	Task<GridPredefinedMessageContract> GetAll();
    /// <summary>
    /// Also exposes message type contracts as a list from this service.
    /// </summary>
    Task<List<MessageTypeContract>> GetMessageTypeContract();
}
