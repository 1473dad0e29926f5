/*
 * Declares the write side of license handling. Uploads answer with a Licensing verification enum,
 * while the Add methods take raw XML strings and return an add result.
 */
using DomainServices.Contracts.Administration.Licenses;
using DomainServices.Contracts.Common;
using Licensing.Enums;

namespace DomainServices.Interfaces.Administration.Licenses;

public interface ILicenseActivationSavingService
{
	Task<LicenseVerificationResultEnum> UploadLicense(UploadLicenseContract contract);

	Task<ActivationVerificationResultEnum> UploadActivation(UploadActivationContract contract);

	Task<AddOperationResultContract> AddActivationXml(string activationXml);

	Task<AddOperationResultContract> AddLicenseXml(string licenseXml);
}
