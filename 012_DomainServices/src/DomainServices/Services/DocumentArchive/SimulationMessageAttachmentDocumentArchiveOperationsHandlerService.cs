using Common.Extensions;
using Common.Generators;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Specifications.Extensions;
using DomainModel.Specifications.Simulations;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messaging.Events;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Contracts.SimulationMessageAttachment;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext.Repositories;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Services.DocumentArchive;

public partial class SimulationMessageAttachmentDocumentArchiveOperationsHandlerService : IDocumentArchiveOperationsHandlerService
{
}
