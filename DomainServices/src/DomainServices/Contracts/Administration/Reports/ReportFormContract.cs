/*
 * Report form model that adds the list of report types to the input contract. The types-only
 * constructor replaces a null list with an empty one. The entity constructor stores the list as
 * given, null included.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Report;
using DomainServices.Contracts.Administration.Reports;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.Reports
{
    public class ReportFormContract : ReportFormInputContract
    {
        public List<ReportTypeContract> ReportTypes { get; set; }

        public ReportFormContract(List<ReportTypeContract> reportTypes)
        {
            ReportTypes = reportTypes ?? new List<ReportTypeContract>();
        }

        public ReportFormContract(List<ReportTypeContract> reportTypes, DomainModel.Entitites.Report report) : base(report)
        {
            ReportTypes = reportTypes;
        }
   }
}
