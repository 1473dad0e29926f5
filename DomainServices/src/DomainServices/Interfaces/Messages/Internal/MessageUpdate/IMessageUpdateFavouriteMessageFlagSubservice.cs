using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate
{
	/// <summary>
	/// Sets the favourite flag on one message or on its whole group.
	/// </summary>
	internal interface IMessageUpdateFavouriteMessageFlagSubservice
    {
		/// <summary>
		/// Updates the flag "Favoritennachricht" for all messages assigned to the object view group of the message.
		/// </summary>
		/// <param name="messageId">Message id whose group messages should be changed.</param>
		/// <param name="roleId">Role id for simulator</param>
		/// <param name="isFavouriteMessage">New flag value</param>
		Task<OperationResultContract> UpdateFavouriteMessageFlagForMessageGroup(Guid messageId, Guid? roleId, bool isFavouriteMessage);

		/// <summary>
		/// Changes only the given message, unlike the group variant above it.
		/// </summary>
		Task<OperationResultContract> UpdateFavouriteMessageFlag(Guid messageId, Guid? roleId, bool isFavouriteMessage);
	}
}
