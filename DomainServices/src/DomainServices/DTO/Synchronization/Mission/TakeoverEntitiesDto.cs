/*
 * Message numbers and messages grouped as the entities carried in a mission takeover.
 */
using DomainModel.Entitites.Messages;
using System.Collections.Generic;

namespace DomainServices.Dto.Synchronization.Mission
{
	public class TakeoverEntitiesDto
	{
		public List<MessageNumber> MessageNumbers { get; set; }
		public List<Message> Messages { get; set; }
	}
}
