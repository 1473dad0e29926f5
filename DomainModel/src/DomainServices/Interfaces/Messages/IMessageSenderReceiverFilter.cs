/*
 * Filter data pairing a message with an optional mission id, an optional role id and a text value.
 */
using DomainModel.Entitites.Messages;

namespace DomainServices.Interfaces.Messages;

public interface IMessageSenderReceiverFilter
{
  Message Message { get; set; }

  Guid? MissionId { get; set; }

  Guid? RoleId { get; set; }

  string Text { get; set; }
}
