/*
 * Holds pending CMDX import data with its optional error reaction, and the latest import status
 * event. The setters are asynchronous, and the getters return the stored tuple or event directly.
 */
using Common.Enums;
using DomainModel.ChangeEvents;
using DomainServices.Dto.Administration.Cmdx;

namespace DomainServices.Interfaces.Administration.CmdxImport;

public interface IImportCmdxContainer
{
    Task SetDataToImport(CmdxDto cmdxContract, ReactionIfErrorEnum? reactionIfErrorEnum);

    Task SetImportStatus(ImportStatusChangedEvent importStatus);

    (CmdxDto data, ReactionIfErrorEnum? reactionIfErrorEnum) GetDataToImport();

    ImportStatusChangedEvent GetImportStatus();
}
