/*
 * Declares a parameterless async read of the UI settings contract.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security;

public interface IUiSettingsService
{
    Task<UiSettingsContract> Get();
}
