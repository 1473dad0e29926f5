using Common.Enums.EntityEnums;
using Common.Extensions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Specifications.Extensions;
using DomainModel.Specifications.Landmarks;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Contracts.LandmarkObjectTasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.DocumentArchive;

public partial class LandMarkObjectTaskAttachmentDocumentArchiveOperationsHandlerService : IDocumentArchiveOperationsHandlerService
{
}
