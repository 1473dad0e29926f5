/*
 * Defines the landmark object card report by pairing its DTO with an RDLC template.
 */
using Common;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Reports.Internal;

namespace DomainServices.Services.Reports.Internal.ReportsDefinitions
{
    public class LandmarkObjectCardReportDefinition : BaseReportDefinition<LandmarkObjectCardReportDto>, IMicrosoftReportDefinition<LandmarkObjectCardReportDto>
    {
        /// <summary>
        /// The template path is built from the execution path on every read, so the .rdlc file must
        /// be deployed under Reports.
        /// </summary>
        public string TemplatePath => $"{PathHelper.ExecutionPath}/Reports/LandmarkObjectCardReport.rdlc";

        public LandmarkObjectCardReportDefinition(LandmarkObjectCardReportDto data) : base(data)
        {
            
        }
    }
}
