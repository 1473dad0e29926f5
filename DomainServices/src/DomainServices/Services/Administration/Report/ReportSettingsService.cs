/*
 * Stores and serves the report header data and the report logo, both kept in site settings. The
 * report text fields are copied field by field between the stored settings object and the
 * contract, in both directions. The logo is tracked only by a nullable file id in site settings,
 * while the file itself is held by the logo file service. A null id means the built-in logo read
 * from disk is served. Uploading a logo first removes any existing custom logo and then stores the
 * id of the new file.
 */
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.Administration.Reports;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using System;
using System.IO;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Report;

public class ReportSettingsService : IReportSettingsService
{
    private readonly IReportLogoFileService reportLogoFileService;
    private readonly ISiteSettingsProvider siteSettingsProvider;

    public ReportSettingsService(IReportLogoFileService reportLogoFileService, ISiteSettingsProvider siteSettingsProvider)
    {
        this.reportLogoFileService = reportLogoFileService;
        this.siteSettingsProvider = siteSettingsProvider;
    }

    public async Task<ReportDataContract> GetReportData()
    {
        // The stored settings object may be null; every field then comes back null instead of
        // throwing.
        var reportData = await siteSettingsProvider.GetValueAsync(x => x.ReportData);

        return new ReportDataContract
        {
            AddressLine2 = reportData?.AddressLine2,
            City = reportData?.City,
            Country = reportData?.Country,
            Footer = reportData?.Footer,
            Header = reportData?.Header,
            Organization = reportData?.Organization,
            PostalCode = reportData?.PostalCode,
            State = reportData?.State,
            Street = reportData?.Street
        };
    }

    public async Task<DownloadResultContract> GetLogo()
    {
        var logoId = await siteSettingsProvider.GetValueAsync(x => x.ReportLogoId);

        if (logoId.HasValue)
        {
            return await reportLogoFileService.DownloadFile(GetLogoContract(logoId));
        }
        else
        {
            // No custom logo id is stored, so the bundled file at the common logo path is read
            // synchronously and returned with a fixed PNG MIME type.
            string logoPath = global::Common.PathHelper.Logo;
            byte[] logoBytes = File.ReadAllBytes(logoPath);
            return new DownloadResultContract
            {
                Content = logoBytes,
                MimeType = "image/png",
                Name = Path.GetFileName(logoPath)
            };
        }
    }

    public async Task<bool> UpdateData(ReportDataContract reportDataContract)
    {
        // Replaces the whole stored object, so a field left null in the contract clears its stored
        // value.
        await siteSettingsProvider.SetValueAsync(x => x.ReportData, new ReportDataSettings()
        {
            AddressLine2 = reportDataContract.AddressLine2,
            Street = reportDataContract.Street,
            City = reportDataContract.City,
            Country = reportDataContract.Country,
            Footer = reportDataContract.Footer,
            Header = reportDataContract.Header,
            Organization = reportDataContract.Organization,
            PostalCode = reportDataContract.PostalCode,
            State = reportDataContract.State,
        });

        // Returns true whenever the write completes; failures surface only as exceptions.
        return true;
    }

    public async Task<SuccessfulFileOperationResultContract> UpdateLogo(ReportLogoUploadContract contract)
    {
        // Its result is ignored, so the upload goes ahead even when there was no custom logo or
        // the delete failed.
        await RestoreDefaultLogo();

        var result = await reportLogoFileService.UploadFile(new UploadFileContract
        {
            File = contract.File,
        });

        // Points the setting at the new file, overwriting any id left behind by a failed delete
        // above.
        await siteSettingsProvider.SetValueAsync(x => x.ReportLogoId, (Guid?)result.CreatedFileId);

        return result;
    }

    private FileLocationContract GetLogoContract(Guid? logoId)
    {
        return new FileLocationContract
        {
            FileId = logoId,
        };
    }

    public async Task<bool> GetIsLogoDefault()
    {
        var logoId = await siteSettingsProvider.GetValueAsync(x => x.ReportLogoId);

        // A missing id is the only sign that the default logo is in use.
        return !logoId.HasValue;
    }

    public async Task<bool> RestoreDefaultLogo()
    {
        var logoId = await siteSettingsProvider.GetValueAsync(x => x.ReportLogoId);

        // Yields false when no custom logo is set, or when the file service reports that the
        // delete failed, in which case the id stays in settings.
        bool isRestored = logoId.HasValue;

        if (isRestored)
        {
            isRestored &= (await reportLogoFileService.DeleteFile(GetLogoContract(logoId.Value))).Success;
        }

        if (isRestored)
        {
            // Cleared only after a successful delete, so the setting is not left pointing at a
            // file that still exists.
            await siteSettingsProvider.SetValueAsync(x => x.ReportLogoId, (Guid?)null);

            return true;
        }

        return false;
    }
}
