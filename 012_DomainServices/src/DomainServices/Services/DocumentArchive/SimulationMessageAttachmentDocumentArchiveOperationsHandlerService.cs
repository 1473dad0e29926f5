using Common.Extensions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext.Repositories;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Services.DocumentArchive;

public partial class SimulationMessageAttachmentDocumentArchiveOperationsHandlerService : IDocumentArchiveOperationsHandlerService
{
}
