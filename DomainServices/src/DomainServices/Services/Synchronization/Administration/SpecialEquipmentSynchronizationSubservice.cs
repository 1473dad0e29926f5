/*
 * Connects the SpecialEquipment entity to the generic administrative synchronization base, which
 * does all the work; this class adds no fields or methods of its own and only supplies constructor
 * arguments. The attribute registers one shared instance under
 * ISpecialEquipmentSynchronizationSubservice. Create and edit both take
 * SpecialEquipmentFormInputContract, and deletion takes a ListIdsContract of several ids.
 */
using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for SpecialEquipment entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(ISpecialEquipmentSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class SpecialEquipmentSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<SpecialEquipment, SpecialEquipmentFormInputContract, SpecialEquipmentFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    ISpecialEquipmentSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// The base receives the repository ahead of the emitter, the reverse of this parameter list,
    /// so keep both orders when editing. The category and the three event types for create, edit
    /// and delete-many must all name SpecialEquipment, or its changes are published under another
    /// entity's labels. As a singleton, the instance keeps every injected service for the
    /// container's lifetime.
    /// </summary>
    public SpecialEquipmentSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<SpecialEquipment> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.SpecialEquipment,
        SynchronizationEventType.SpecialEquipment_Create,
        SynchronizationEventType.SpecialEquipment_Edit,
        SynchronizationEventType.SpecialEquipment_DeleteMany)
    { }

    #endregion
}
