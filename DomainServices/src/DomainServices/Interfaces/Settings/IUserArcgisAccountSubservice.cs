/*
 * Asynchronously upserts an account input for the given user id.
 */
namespace DomainServices.Interfaces.Settings;

using DomainServices.Settings.Shared;

public interface IUserArcgisAccountSubservice
{
    Task UpsertArcgisAccount(IArcgisAccountInput addContract, Guid userId);
}
