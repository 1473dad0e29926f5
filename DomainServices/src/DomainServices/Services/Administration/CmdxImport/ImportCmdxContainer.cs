/*
 * Holds in memory the CmdxDto waiting to be imported, the chosen reaction to existing items and
 * the latest import status event, so separate calls can share them. The setters just assign and
 * return a completed task. CmdxImportService stores progress here and, in FinishImport, clears the
 * status and pending data by passing nulls.
 */
using Common.Enums;
using DomainModel.ChangeEvents;
using DomainServices.Dto.Administration.Cmdx;
using DomainServices.Interfaces.Administration.CmdxImport;

namespace DomainServices.Services.Administration.CmdxImport
{
    internal class ImportCmdxContainer : IImportCmdxContainer
    {
        private CmdxDto? CmdxContract { get; set; }
        private ReactionIfErrorEnum? ReactionIfErrorEnum { get; set; }
        private ImportStatusChangedEvent? ImportStatus { get; set; }

        public Task SetDataToImport(CmdxDto? cmdxContract, ReactionIfErrorEnum? reactionIfErrorEnum)
        {
            CmdxContract = cmdxContract;
            ReactionIfErrorEnum = reactionIfErrorEnum;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Both values come back exactly as last set, including nulls after FinishImport has
        /// cleared them.
        /// </summary>
        public (CmdxDto? data, ReactionIfErrorEnum? reactionIfErrorEnum) GetDataToImport()
        {
            return (CmdxContract, ReactionIfErrorEnum);
        }

        public ImportStatusChangedEvent? GetImportStatus()
        {
            return ImportStatus;
        }

        public Task SetImportStatus(ImportStatusChangedEvent? importStatus)
        {
            ImportStatus = importStatus;
            return Task.CompletedTask;
        }
    }
}
