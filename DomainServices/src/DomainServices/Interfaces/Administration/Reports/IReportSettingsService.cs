/*
 * Declares report settings: uploading, reading and restoring the logo, checking whether it is the
 * default, and reading and updating report data.
 */
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Interfaces.Administration.Reports
{
    public interface IReportSettingsService
    {
        Task<SuccessfulFileOperationResultContract> UpdateLogo(ReportLogoUploadContract contract);
        /// <summary>
        /// The download result is nullable, so GetLogo can return null.
        /// </summary>
        Task<DownloadResultContract?> GetLogo();
        Task<bool> UpdateData(ReportDataContract reportDataContract);
        Task<ReportDataContract> GetReportData();
        Task<bool> GetIsLogoDefault();
        Task<bool> RestoreDefaultLogo();
    }
}
