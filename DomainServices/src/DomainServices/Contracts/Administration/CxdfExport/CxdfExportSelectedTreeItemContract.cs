/*
 * Identifies one item picked in the export tree by its section and its id string.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.CxdfExport
{
    public class CxdfExportSelectedTreeItemContract
    {
        public ExportItemEnum ImportSection { get; set; }
        public string Id { get; set; }
    }
}
