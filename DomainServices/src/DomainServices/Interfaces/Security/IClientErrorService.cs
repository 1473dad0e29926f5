/*
 * Declares logging a client error together with a client request contract.
 */
using System.Text.Json;
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security;

public interface IClientErrorService
{
    Task LogClientError(ClientErrorContract clientErrorContract, ClientRequestContract clientRequestContract);
}
