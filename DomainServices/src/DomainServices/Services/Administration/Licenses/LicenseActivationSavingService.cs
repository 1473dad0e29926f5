
/*
 * Validates uploaded license and activation files and stores them as new LicenseActivation rows.
 * Each upload turns the file contract into an XmlDocument, builds a domain object through a
 * provider service and checks it with the matching verification service. Only an Ok result reaches
 * AddLicenseXml or AddActivationXml. Every save inserts a row that fills just one of the two XML
 * columns, then refreshes the license manager and logs out every other user. Saving an activation
 * also clears the activation mutex state.
 */
using Common;
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession;

using DomainModel.Entitites;

using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.HostedService;
using DomainServices.Repositories;
using DomainServices.Security.Sessions;
using DomainServices.Contracts.Administration.Licenses;

using Licensing;
using Licensing.Enums;
using Licensing.Interfaces;

using Interfaces.CommonServices;

using Microsoft.EntityFrameworkCore;
using DomainServices.Interfaces.Security.Licenses;
using Common.Interfaces;
using Common.Logging;
using DomainServices.Contracts.Common;

namespace DomainServices.Services.Administration.Licenses;

/// <summary>
/// Each saved row stores only license or only activation XML. Older rows are kept, so readers must
/// pick the newest non-empty value of each column.
/// </summary>
internal class LicenseActivationSavingService : ILicenseActivationSavingService
{
    private readonly ILicenseProviderService licenseProviderService;
    private readonly ILicenseVerificationService licenseVerificationService;
    private readonly IActivationProviderService activationProviderService;
    private readonly IActivationVerificationService activationVerificationService;
    private readonly IActivationMutexStateProvider activationMutexStateProvider;
    private readonly ISiteEntitiesRepository<LicenseActivation> licenseActivationRepository;
    private readonly IUserSessionManager userSessionManager;
    private readonly ILicenseManager licenseManager;
    private readonly IFileContractService fileContractService;

    public LicenseActivationSavingService(ILicenseProviderService licenseProviderService,
        ILicenseVerificationService licenseVerificationService,
        IActivationProviderService activationProviderService,
        IActivationVerificationService activationVerificationService,
        IActivationMutexStateProvider activationMutexStateProvider,
        ISiteEntitiesRepository<LicenseActivation> licenseActivationRepository,
        IUserSessionManager userSessionManager,
        ILicenseManager licenseManager,
        IFileContractService fileContractService)
    {
        this.licenseProviderService = licenseProviderService;
        this.licenseVerificationService = licenseVerificationService;
        this.activationProviderService = activationProviderService;
        this.activationVerificationService = activationVerificationService;
        this.activationMutexStateProvider = activationMutexStateProvider;
        this.licenseActivationRepository = licenseActivationRepository;
        this.licenseManager = licenseManager;
        this.userSessionManager = userSessionManager;
        this.fileContractService = fileContractService;
    }
    
    /// <summary>
    /// Persists the license only when verification with the supplied key returns Ok; any other
    /// result is passed back unchanged and nothing is stored.
    /// </summary>
    public async Task<LicenseVerificationResultEnum> UploadLicense(UploadLicenseContract contract)
    {
        var licenseXml = await fileContractService.GetXmlDocument(contract);
        if (licenseXml == null)
            return LicenseVerificationResultEnum.NoLicenseFile;

        var license = licenseProviderService.Get(licenseXml);

        var licenseVerificationResult = await licenseVerificationService.Verify(license, contract.Key);
        if (licenseVerificationResult == LicenseVerificationResultEnum.Ok)
        {
            await AddLicenseXml(licenseXml.OuterXml);
            return LicenseVerificationResultEnum.Ok;
        }

        return licenseVerificationResult;
    }

    /// <summary>
    /// The activation is checked against the license the license manager currently holds, so a
    /// license has to be uploaded before its activation. A missing file yields NoActivationFile.
    /// Any result other than Ok is returned without storing anything.
    /// </summary>
    public async Task<ActivationVerificationResultEnum> UploadActivation(UploadActivationContract contract)
    {
        var activationXml = await fileContractService.GetXmlDocument(contract);
        if (activationXml == null)
            return ActivationVerificationResultEnum.NoActivationFile;

        var license = await licenseManager.GetLicense();

        var activation = activationProviderService.Get(activationXml);

        var activationVerificationResult = activationVerificationService.Verify(activation!, license!);
        if (activationVerificationResult == ActivationVerificationResultEnum.Ok)
        {
            await AddActivationXml(activationXml.OuterXml);
            return ActivationVerificationResultEnum.Ok;
        }

        return activationVerificationResult;
    }

    /// <summary>
    /// Also called directly with a server-supplied file, which bypasses UploadActivation's
    /// verification. The row gets both timestamps from the same UtcNow reading style and an empty
    /// license column.
    /// </summary>
    public async Task<AddOperationResultContract> AddActivationXml(string activationXml)
    {
        var entity = new LicenseActivation
        {
            ActivationXml = activationXml,
            DateCreated = DateTime.UtcNow,
            DateModified = DateTime.UtcNow,
        };
        var id = await licenseActivationRepository.AddAsync(entity);

        // These run only after AddAsync has completed. The license manager is refreshed, other
        // sessions are ended and the cached activation validity is reset to null, all following
        // the row just stored.
        licenseManager.Refresh();
        await userSessionManager.LogoutAllUsersExceptCurrentUser();
        activationMutexStateProvider.SetIsValid(null);

        // The success flag is always true. A failure inside AddAsync surfaces as an exception, not
        // as a false result.
        return new AddOperationResultContract(id, true);
    }

    /// <summary>
    /// Same flow as AddActivationXml, except the activation mutex state is left untouched.
    /// </summary>
    public async Task<AddOperationResultContract> AddLicenseXml(string licenseXml)
    {
        var entity = new LicenseActivation
        {
            LicenseXml = licenseXml,
            DateCreated = DateTime.UtcNow,
            DateModified = DateTime.UtcNow,
        };
        var id = await licenseActivationRepository.AddAsync(entity);

        licenseManager.Refresh();
        await userSessionManager.LogoutAllUsersExceptCurrentUser();

        return new AddOperationResultContract(id, true);
    }
}
