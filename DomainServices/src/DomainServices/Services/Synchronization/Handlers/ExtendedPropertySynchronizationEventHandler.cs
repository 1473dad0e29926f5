/*
 * Connects extended property synchronization to the shared administrative handler. It passes the
 * extended property service, its repository, the extended property category and its create, edit
 * and delete-many event types to the base class, which performs the handling.
 */
using Common.Enums;
using Contracts.Administration.ExtendedProperties;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Handlers;
using Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.ExtendedProperties;
using System.Net.Mail;
using EntityEnums = Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ExtendedPropertySynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<ExtendedPropertyFormInputContract, ExtendedPropertyFormInputContract, ListIdsContract, ExtendedProperty>, ISynchronizationEventHandler
    {
        /// <summary>
        /// No members are overridden, so events of this category outside the three types given here
        /// get only whatever the base class does with them.
        /// </summary>
        public ExtendedPropertySynchronizationEventHandler(IExtendedPropertyServices synchronizationEntityService, IRepository<ExtendedProperty> repository, global::Common.Logging.ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(logger, synchronizationEntityService, repository, EntityEnums.SynchronizationEventCategory.ExtendedProperty, EntityEnums.SynchronizationEventType.ExtendedProperty_Create, EntityEnums.SynchronizationEventType.ExtendedProperty_Edit, EntityEnums.SynchronizationEventType.ExtendedProperty_DeleteMany, synchronizationHandlerScopeProvider)
        {
        }
    }
}
