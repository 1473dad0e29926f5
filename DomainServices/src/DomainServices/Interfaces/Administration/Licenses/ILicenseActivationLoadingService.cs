/*
 * Declares loading of the stored license and activation, either as Licensing objects or as raw XML
 * strings.
 */
using DomainServices.Contracts.Administration.Licenses;
using Licensing;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Administration.Licenses;

public interface ILicenseActivationLoadingService
{
	/// <summary>
	/// Only the license getter takes a synchronization role; the activation getters take no
	/// arguments.
	/// </summary>
	Task<License> GetLicense(SynchronizationRoleEnum synchronizationRole);

	Task<Activation> GetActivation();

	Task<string> GetLicenseXml();

	Task<string> GetActivationXml();

	Task<LicenseFormInputContractBase> GetLicenseXmlToExport();
}
