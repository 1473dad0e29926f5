/*
 * Declares reading system settings and saving a modified SystemSettingsContract, which returns an
 * operation result.
 */
using DomainServices.Contracts.Administration.SystemSettings;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.SystemSettings;

public interface ISystemSettingsService
{
    Task<SystemSettingsContract> Get();
    Task<OperationResultContract> Modify(SystemSettingsContract modifyContract);
}
