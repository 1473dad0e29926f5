using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Report;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.Reports
{
    /// <summary>
    /// Groups the report list with the report types for a grid. The constructor sets both lists
    /// once, exactly as passed, null included, and their setters are private.
    /// </summary>
    public class ReportAllDataForGridContract
    {
        public List<GetReportContract> Report { get; private set; }
        public List<ReportTypeContract> ReportTypes { get; private set; }

        public ReportAllDataForGridContract(List<GetReportContract> report, List<ReportTypeContract> reportTypes)
        {
            Report = report;
            ReportTypes = reportTypes;
        }
    }
}
