/*
 * Extends the operation result with import counts for skipped, added and updated items, an input
 * count settable only inside this assembly, status text and translated client messages.
 */
using System.Collections.Generic;
using Common;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.CxdfImport
{
    public class ImportCxdfFileResultContract : OperationResultContract
    {
        public int Skipped { get; set; }
        public int Added { get; set; }
        public int Updated { get; set; }
        public int InputCount { get; internal set; }
        public string CurrentStatus { get; set; }
        public string ResultExtra { get; set; }
        public List<TranslatedClientMessage> TranslatedClientMessages { get; set; }
    }
}
