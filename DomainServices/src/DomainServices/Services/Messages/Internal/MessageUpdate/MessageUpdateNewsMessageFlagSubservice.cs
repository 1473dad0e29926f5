/*
 * Concrete flag subservice for the IsNewsMessage flag on messages, using the base class's
 * main-message redirect, group handling and synchronization recording. Changes are reported as
 * IsNewsMessageChanged.
 */
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainModel.Security;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageUpdate;

internal class MessageUpdateNewsMessageFlagSubservice : MessageUpdateFlagSubservice, IMessageUpdateNewsMessageFlagSubservice
{
    protected override MessageChangeTypeEnum MessageChangeType { get; } = MessageChangeTypeEnum.IsNewsMessageChanged;

    public MessageUpdateNewsMessageFlagSubservice(IRepository<Message> messageRepository,
        IRepository<Role> roleRepository,
        IMessageOperationContext messageOperationContext,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IOverviewMessageGroupService overviewMessageGroupService,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        ICachedRoleFunctionsProviderSubservice cachedRoleFunctionsProviderSubservice, ISecurityContextProvider securityContextProvider) 
        :base(messageRepository, roleRepository, messageOperationContext, dataContextProvider, overviewMessageGroupService, messageSynchronizationContextProvider, cachedRoleFunctionsProviderSubservice, securityContextProvider)
    {
    }

    /// <summary>
    /// Requires the NewsFeaturesEditingNews role function. The base helper also admits
    /// synchronization events and mobile users and denies a null role.
    /// </summary>
    public override async Task<bool> CanUpdateFlag(Guid? roleId)
    {
        return await IsFeatureUnlocked(roleId, RoleFunctionEnum.NewsFeaturesEditingNews);
    }

    /// <summary>
    /// Returns false when the flag already has the requested value, so the base skips the save, the
    /// synchronization record and the notification. The message is changed in place, so the ref
    /// instance stays the same.
    /// </summary>
    protected override bool UpdateFlagValue(ref Message message, bool flagValue)
    {
        if (message.IsNewsMessage == flagValue)
            return false;

        message.IsNewsMessage = flagValue;
        return true;
    }
}
