/*
 * Imports loaded CMDX data with a chosen reaction to errors. FinishImport takes a final status and
 * translated client messages.
 */
using Common;
using Common.Enums;
using DomainServices.Dto.Administration.Cmdx;

namespace DomainServices.Interfaces.Administration.CmdxImport;

public interface ICmdxImportService
{
    Task Import(CmdxDto cmdxContract, ReactionIfErrorEnum reactionIfErrorEnum);
    Task FinishImport(ImportStatusResultEnum importStatusResult, List<TranslatedClientMessage> translatedClientMessages);
}
