/*
 * Saves an Ignis ACP message and returns the response that the message controller sends back.
 */
using MiviZo.AgentsApi.Contracts.Message;

namespace MiviZo.AgentsApi.Interfaces;

public interface IIgnisACPMessageService
{
	Task<IgnisACPMessageUpdateResponseContract> SaveMessage(IgnisACPMessageContract ignisACPMessageContract);
}
