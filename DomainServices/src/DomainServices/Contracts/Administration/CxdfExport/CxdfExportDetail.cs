using System.Collections.Generic;
using Common.Enums;

namespace DomainServices.Contracts.Administration.CxdfExport
{
    /// <summary>
    /// One exported item with its serialized data rows.
    /// </summary>
    [System.Serializable]
    public class CxdfExportDetail
    {
        /// <summary>
        /// Gets or sets the export item.
        /// </summary>
        public ExportItemEnum Item { get; set; }
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        public List<string> Data { get; set; }

        public CxdfExportDetail()
        {
            Data = new List<string>();
        }

        /// <summary>
        /// A null data argument becomes an empty list, so Data is not null after this constructor.
        /// </summary>
        public CxdfExportDetail(ExportItemEnum item, List<string> data)
        {
            Item = item;
            Data = data ?? new List<string>();
        }
    }
}
