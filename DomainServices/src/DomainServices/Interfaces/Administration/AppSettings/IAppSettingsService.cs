/*
 * Reads the application settings as one contract and modifies them, reporting the outcome as an
 * operation result.
 */
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.AppSettings;

public interface IAppSettingsService
{
    Task<AppSettingsContract> GetAsync();

    Task<OperationResultContract> ModifyAsync(AppSettingsContract modifyContract);
}
