/*
 * Sets or clears a message's press-release flag by supplying three pieces to its base class
 * MessageUpdateFlagSubservice: the role function that must be unlocked, the field to change and
 * the change type to report. The constructor passes every dependency straight to that base class
 * and keeps no state of its own.
 */
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainModel.Security;

namespace DomainServices.Services.Messages.Internal.MessageUpdate;

internal class MessageUpdatePressReleaseFlagSubservice : MessageUpdateFlagSubservice, IMessageUpdatePressReleaseFlagSubservice
{
    public MessageUpdatePressReleaseFlagSubservice
    (
        IRepository<Message> messageRepository, IRepository<Role> roleRepository, IMessageOperationContext messageOperationContext,
        IDataContextProvider<DataEntitiesContext> dataContextProvider, IOverviewMessageGroupService overviewMessageGroupService,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider, ICachedRoleFunctionsProviderSubservice cachedRoleFunctionsProviderSubservice, ISecurityContextProvider securityContextProvider
    ) : base(messageRepository, roleRepository, messageOperationContext, dataContextProvider, overviewMessageGroupService, messageSynchronizationContextProvider, cachedRoleFunctionsProviderSubservice, securityContextProvider)
    { }

    /// <summary>
    /// Updating is allowed only when the role has SetFilterStatusPressRelease unlocked, as checked
    /// by the inherited IsFeatureUnlocked.
    /// </summary>
    public override async Task<bool> CanUpdateFlag(Guid? roleId) => await IsFeatureUnlocked(roleId, RoleFunctionEnum.SetFilterStatusPressRelease);

    /// <summary>
    /// Returns false without touching the message when the flag already holds the requested value,
    /// for example true on a message already marked, so a real change can be told from a no-op.
    /// </summary>
    protected override bool UpdateFlagValue(ref Message message, bool flagValue)
    {
        if (message.IsPressRelease == flagValue)
            return false;

        message.IsPressRelease = flagValue;
        return true;
    }

    /// <summary>
    /// Identifies press-release changes, as opposed to IsSituationReportChanged reported by the
    /// situation-report subservice.
    /// </summary>
    protected override MessageChangeTypeEnum MessageChangeType { get; } = MessageChangeTypeEnum.IsPressReleaseChanged;
}
