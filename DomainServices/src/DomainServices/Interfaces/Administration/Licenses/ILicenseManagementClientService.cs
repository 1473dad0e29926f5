/*
 * Declares client calls for license management: fetching the activation file, sending the
 * application version and checking a super-user password.
 */
using DomainServices.Contracts.Administration.Licenses;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Licenses;

public interface ILicenseManagementClientService
{
	Task<TranslatedOperationResultContract> GetActivationFile();

	/// <summary>
	/// Returns a bare Task, so callers get no result value.
	/// </summary>
	Task SendApplicationVersion();

	Task<UsePasswordResultContract> CheckSuperUserPassword(string password);
}
