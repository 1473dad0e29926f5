/*
 * Creates report PDFs from a form type and an input string. It also fetches the latest report data
 * for a mission and form category.
 */
namespace Interfaces.Messages.Internal
{
    using global::Services.Messages.Internal.Reskriver;
    using System;
    using System.Threading.Tasks;

    public interface IReskriverService
    {
        Task<SuccessfulPDFCreationResult> createReportPDF(int FormType, string input);
        /// <summary>
        /// Synchronous, unlike createReportPDF.
        /// </summary>
        SuccessfulPDFCreationResult getLatestReportData(Guid MissionId, int FormCategory);
    }
}
