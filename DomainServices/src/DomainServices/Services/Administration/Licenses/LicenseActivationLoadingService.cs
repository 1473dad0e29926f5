/*
 * Reads the newest stored license and activation XML from the site's LicenseActivation rows and
 * turns them into License and Activation objects. GetLicense and GetActivation each fetch their
 * raw string through GetLicenseXml or GetActivationXml, parse it with XmlDocumentHelper and hand
 * it to the matching provider service. Because license XML and activation XML are searched
 * separately, they may come from different rows. GetLicenseXmlToExport packs the newest of each
 * into one contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Repositories;
using Licensing;
using Licensing.Interfaces;
using Microsoft.EntityFrameworkCore;
using DomainServices.Contracts.Administration.Licenses;
using Common;

namespace DomainServices.Services.Administration.Licenses;

internal class LicenseActivationLoadingService : ILicenseActivationLoadingService
{
    private readonly ILicenseProviderService licenseProviderService;
    private readonly IActivationProviderService activationProviderService;
    private readonly ISiteEntitiesRepository<LicenseActivation> licenseActivationRepository;

    public LicenseActivationLoadingService(ILicenseProviderService licenseProviderService,
        IActivationProviderService activationProviderService,
        ISiteEntitiesRepository<LicenseActivation> licenseActivationRepository)
    {
        this.licenseProviderService = licenseProviderService;
        this.activationProviderService = activationProviderService;
        this.licenseActivationRepository = licenseActivationRepository;
    }

    /// <summary>
    /// Returns null when no row holds license XML. Otherwise the parsed document and the caller's
    /// synchronization role are passed to the license provider.
    /// </summary>
    public async Task<License?> GetLicense(SynchronizationRoleEnum synchronizationRole)
    {
        var licenseXmlString = await GetLicenseXml();

        if (!string.IsNullOrEmpty(licenseXmlString))
        {
            var licenseXml = XmlDocumentHelper.LoadXml(licenseXmlString);
            return licenseProviderService.Get(licenseXml, synchronizationRole);
        }

        return null;
    }

    public async Task<Activation?> GetActivation()
    {
        var activationXmlString = await GetActivationXml();

        if (!string.IsNullOrEmpty(activationXmlString))
        {
            var activationXml = XmlDocumentHelper.LoadXml(activationXmlString);
            return activationProviderService.Get(activationXml);
        }

        return null;
    }

    /// <summary>
    /// Rows with null or empty LicenseXml are filtered out before ordering, so rows holding only
    /// activation XML never hide an older license. The newest remaining DateCreated wins.
    /// </summary>
    public async Task<string?> GetLicenseXml()
    {
        var xml = await licenseActivationRepository.GetAll()
            .Where(x => !string.IsNullOrEmpty(x.LicenseXml))
            .OrderByDescending(x => x.DateCreated)
            .Select(x => x.LicenseXml)
            .FirstOrDefaultAsync();

        if (xml == null)
            return null;

        return xml;
    }

    /// <summary>
    /// Loads every row into memory, newest first, then picks the newest license row and the newest
    /// activation row independently. Id comes from the license row. A missing activation becomes an
    /// empty string rather than null, and a missing license gives null for the whole result.
    /// </summary>
    public async Task<LicenseFormInputContractBase?> GetLicenseXmlToExport()
    {
        var licenseActivation = await licenseActivationRepository.GetAll()
            .OrderByDescending(x => x.DateCreated)
            .ToListAsync();

        var licenseXml = licenseActivation.FirstOrDefault(x => !string.IsNullOrEmpty(x.LicenseXml));
        var activationXml = licenseActivation.FirstOrDefault(x => !string.IsNullOrEmpty(x.ActivationXml));

        if (licenseXml == null)
            return null;

        return new LicenseFormInputContractBase
        {
            Id = licenseXml.Id,
            XML = licenseXml.LicenseXml,
            ActivationXML = activationXml?.ActivationXml ?? ""
        };
    }

    /// <summary>
    /// Mirrors GetLicenseXml for the ActivationXml column. Rows that hold only license XML are
    /// skipped.
    /// </summary>
    public async Task<string?> GetActivationXml()
    {
        var xml = await licenseActivationRepository.GetAll()
            .Where(x => !string.IsNullOrEmpty(x.ActivationXml))
            .OrderByDescending(x => x.DateCreated)
            .Select(x => x.ActivationXml)
            .FirstOrDefaultAsync();

        if (xml == null)
            return null;

        return xml;
    }
}
