/*
 * Declares the service for message receiver groups: the shared synchronized, add, edit, uniqueness
 * and export contracts, plus a grid list and add and edit forms.
 */
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MessageReceiverGroup
{

	public interface IMessageReceiverGroupService : ISynchronizedAdministrativeEntityService<MessageReceiverGroupsFormInputContract, MessageReceiverGroupsFormInputContract, ListIdsContract>,
		IAddableEntityService<MessageReceiverGroupsFormInputContract>,
		IEditableEntityService<MessageReceiverGroupsFormInputContract>,
		IUniqueEntityService, IExportableEntityService<MessageReceiverGroupsFormInputContract>
	{
		Task<List<GetMessageReceiverGroupsContract>> GetAll();
		Task<MessageReceiverGroupFormContract> GetForm();
		Task<MessageReceiverGroupFormContract> GetEditForm(Guid id);
		/// <summary>
		/// excludeId is nullable, so a name check may pass either an id or null.
		/// </summary>
		Task<bool> NameExists(string name, Guid? excludeId);
	}
}
