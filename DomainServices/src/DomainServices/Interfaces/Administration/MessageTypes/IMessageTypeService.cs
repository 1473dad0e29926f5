/*
 * Declares the service for message types: the shared administration contracts, an async list,
 * lookup by name, and default ids for import and for the diary.
 */
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MessageTypes;

public interface IMessageTypeService : ISynchronizedAdministrativeEntityService<MessageTypeInputFormContract, MessageTypeInputFormContract, ListIdsContract>,
	IAddableEntityService<MessageTypeInputFormContract>,
	IEditableEntityService<MessageTypeInputFormContract>,
	IUniqueEntityService, IExportableEntityService<MessageTypeInputFormContract>
{
	Task<List<MessageTypeContract>> GetAll();
	/// <summary>
	/// GetSingle, both form getters and Any are synchronous, unlike the list and id lookups.
	/// </summary>
	MessageTypeContract GetSingle(Guid id);
	MessageTypeFormContract GetForm();
	MessageTypeFormContract GetEditForm(Guid id);
	Task<Guid?> GetDefaultForImport();
	Task<Guid?> GetDefaultForDiary();
	Task<Guid?> GetIdByNameAsync(string s);
	bool Any(Guid id);
}
