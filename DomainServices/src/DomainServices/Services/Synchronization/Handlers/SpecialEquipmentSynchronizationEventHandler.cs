/*
 * Connects special equipment to the shared administrative-entity synchronization handler. It
 * supplies the equipment service, the repository, and the SpecialEquipment category with its
 * create, edit and delete-many event types.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.Administration.SpecialEquipments;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// The form input contract is given twice, followed by a list-of-ids contract and the
/// SpecialEquipment entity; the base class sets how each one is used.
/// </summary>
public class SpecialEquipmentSynchronizationEventHandler: AdministrativeEntityBaseSynchronizationEventHandler<SpecialEquipmentFormInputContract, SpecialEquipmentFormInputContract, ListIdsContract, SpecialEquipment>, ISynchronizationEventHandler
{

    #region ctor
    /// <summary>
    /// Only passes constructor arguments on. The base class does all the handling, keyed on these
    /// three event types under the SpecialEquipment category.
    /// </summary>
    public SpecialEquipmentSynchronizationEventHandler(ISpecialEquipmentService synchronizationEntityService, IRepository<SpecialEquipment> repository, ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(logger, synchronizationEntityService, repository, SynchronizationEventCategory.SpecialEquipment, SynchronizationEventType.SpecialEquipment_Create, SynchronizationEventType.SpecialEquipment_Edit, SynchronizationEventType.SpecialEquipment_DeleteMany, synchronizationHandlerScopeProvider)
    {
    }
    #endregion

}
