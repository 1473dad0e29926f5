/*
 * Declares the service for message subtypes, which exports through a dedicated import contract
 * rather than its form input contract.
 */
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MessageSubTypes
{
    public interface IMessageSubTypeService : ISynchronizedAdministrativeEntityService<MessageSubTypeFormInputContract, MessageSubTypeFormInputContract, ListIdsContract>,
		IAddableEntityService<MessageSubTypeFormInputContract>,
		IEditableEntityService<MessageSubTypeFormInputContract>,
		IUniqueEntityService, IExportableEntityService<MessageSubTypeImportContract>
	{
		Task<GridMessageSubTypeContract> GetAll();
		/// <summary>
		/// Lookups return nullable Guids, so a name or default with no match can yield null.
		/// </summary>
		Task<Guid?> GetIdByNameAsync(string s);
		Task<Guid?> GetDefaultForImport();
		/// <summary>
		/// Any takes one id and returns a plain bool synchronously.
		/// </summary>
		bool Any(Guid id);
	}
}
