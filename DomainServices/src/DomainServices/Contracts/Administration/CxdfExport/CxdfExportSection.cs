using System.Collections.Generic;
using Common.Enums;

namespace DomainServices.Contracts.Administration.CxdfExport
{
    /// <summary>
    /// Exported items grouped under one admin category.
    /// </summary>
    [System.Serializable]
    public class CxdfExportSection
    {
        /// <summary>
        /// Gets or sets the export category.
        /// </summary>
        public AdminCategoryEnum Category { get; set; }
        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        public List<CxdfExportDetail> Details { get; set; }

        public CxdfExportSection()
        {
            Details = new List<CxdfExportDetail>();
        }

        public CxdfExportSection(AdminCategoryEnum category)
        {
            Category = category;
            Details = new List<CxdfExportDetail>();
        }

        /// <summary>
        /// Keeps the given list as it is, so a null argument leaves Details null, unlike the other
        /// constructors.
        /// </summary>
        public CxdfExportSection(AdminCategoryEnum category, List<CxdfExportDetail> details)
        {
            Category = category;
            Details = details;
        }

        /// <summary>
        /// creates instance with List item in details.
        /// </summary>
        public CxdfExportSection(AdminCategoryEnum category, CxdfExportDetail detail)
        {
            Category = category;
            Details = new List<CxdfExportDetail> { detail };
        }
    }
}
