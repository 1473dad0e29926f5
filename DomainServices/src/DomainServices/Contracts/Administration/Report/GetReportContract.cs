/*
 * Read model of a report. It copies the id, the names, the main report, the layout data and the
 * default and visible flags straight from the Report entity. DeleteDate is not carried.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Administration.Report
{
    public class GetReportContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string MainReport { get; set; }
        public string LayoutData { get; set; }
        public bool IsDefault { get; set; }
        public bool IsVisible { get; set; }

        public GetReportContract(DomainModel.Entitites.Report report)
        {
            Id = report.Id;
            Name = report.Name;
            DisplayName = report.DisplayName;
            MainReport = report.MainReport;
            IsDefault = report.IsDefault;
            IsVisible = report.IsVisible;
            LayoutData = report.LayoutData;
        }
    }
}
