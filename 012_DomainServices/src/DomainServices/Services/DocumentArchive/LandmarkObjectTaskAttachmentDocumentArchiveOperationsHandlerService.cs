using Common.Enums.EntityEnums;
using Common.Extensions;
using DocumentArchive.Abstractions.Dtos;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.DocumentArchive;

public partial class LandMarkObjectTaskAttachmentDocumentArchiveOperationsHandlerService : IDocumentArchiveOperationsHandlerService
{
}
