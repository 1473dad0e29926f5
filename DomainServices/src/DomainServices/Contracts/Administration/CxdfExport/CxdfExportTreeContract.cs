/*
 * Wraps the root list of export tree items; deeper levels sit in each item's Children.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.CxdfExport
{
    public class CxdfExportTreeContract
    {
        public List<CxdfExportTreeItemContract> Data { get; set; }
    }
}
