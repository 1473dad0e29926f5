using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Security
{
	/// <summary>
	/// Объект информации о текущем пользователе карты
	/// </summary>
	public sealed class ExistingMapCurrentUserContract : MapCurrentUserContract
	{
		public override bool HasCurrentUser => true;

		/// <summary>
		/// Ид текущего пользователя
		/// </summary>
		public Guid CurrentUserId { get; }


		/// <summary>
		/// Used only when the map has a current user; HasCurrentUser is always true.
		/// </summary>
		public ExistingMapCurrentUserContract(Guid mapId, Guid currentUserId)
		{
			this.MapId = mapId;
			this.CurrentUserId = currentUserId;
		}
	}
}
