/*
 * Declares the service for message abbreviations, combining import, export, uniqueness, add, edit
 * and synchronized contracts over one form input contract.
 */
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MessageAbbreviations
{
	public interface IMessageAbbreviationService:
		IImportableEntityService<MessageAbbreviationFormInputContract>,
		IUniqueEntityService,
		IAddableEntityService<MessageAbbreviationFormInputContract>,
		IEditableEntityService<MessageAbbreviationFormInputContract>,
		ISynchronizedAdministrativeEntityService<MessageAbbreviationFormInputContract, MessageAbbreviationFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
		IExportableEntityService<MessageAbbreviationFormInputContract>
	{
		/// <summary>
		/// Its only own member, and it returns a list synchronously rather than a Task.
		/// </summary>
		List<GetMessageAbbreviationContract> GetAll();
	}
}
