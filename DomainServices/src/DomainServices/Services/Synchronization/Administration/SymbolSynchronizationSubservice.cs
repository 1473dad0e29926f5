using Autofac;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for Symbol entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(ISymbolSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class SymbolSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<Symbol, SymbolFormInputContract, SymbolFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    ISymbolSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Symbol changes publish under Symbol. Create and edit share SymbolFormInputContract and publish
    /// Symbol_Create or Symbol_Edit; deletion publishes Symbol_DeleteMany. Note that the base argument
    /// order puts the repository before the emitter. The singleton lifetime keeps this instance and its
    /// services shared.
    /// </summary>
    public SymbolSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<Symbol> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.Symbol,
        SynchronizationEventType.Symbol_Create,
        SynchronizationEventType.Symbol_Edit,
        SynchronizationEventType.Symbol_DeleteMany)
    { }

    #endregion
}
