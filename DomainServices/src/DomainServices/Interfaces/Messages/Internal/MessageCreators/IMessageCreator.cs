using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using System.Collections.Generic;

using System.Threading.Tasks;


namespace DomainServices.Interfaces.Messages.Internal.MessageCreators
{
	/// <summary>
	/// Nachrichten-Erstellungsstrategie, die alle verfügbaren Instanzen, die diese Schnittstelle implementieren<para/>
	/// wird als IEnumerable injiziert. Auf Basis des anzulegenden Nachrichtentyps wird die resultierende Instanz als<para/>
	/// die korrekte Nachrichtenerstellungsstrategie ausgewählt.
	/// </summary>
	internal interface IMessageCreator
	{
		/// <summary>
		/// Key that links this creator to the category it builds.
		/// </summary>
		MessageCategoryEnum MessageCategory { get; }

		/// <summary>
		/// Builds the message entity from the DTO.
		/// </summary>
		Task<Message> CreateMessage(MessageDto messageDto);
	}
}
