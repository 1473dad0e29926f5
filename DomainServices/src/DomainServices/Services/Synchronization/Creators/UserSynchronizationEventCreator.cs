/*
 * Builds synchronization events for users, leaving out flagged users through the skip-initial base
 * and five fixed system accounts. Each user is loaded with department stations, roles, resource
 * roles and resource types, then turned into a user form contract and wrapped in an event. For
 * ordinary users and viewers the password fields are replaced with a fixed mask string. A stored
 * ArcGIS account password is decrypted and put into the contract.
 */
using static Common.Consts;
using Common.Enums.EntityEnums;
using Common.Encryption;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Users;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;

namespace DomainServices.Services.Synchronization.Creators;

class UserSynchronizationEventCreator : SkipInitialSynchronizationEntityGenericSynchronizationEventCreator<User, UserFormInputContract>, IUserSynchronizationEventCreator
{
    /// <summary>
    /// Gives per-user settings. Here it is used only to read the ArcGIS account.
    /// </summary>
    private readonly IUserSettingsProvider userSettingsProvider;

    public UserSynchronizationEventCreator(IRepository<User> repository, IUserSettingsProvider userSettingsProvider)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_User, SynchronizationEventCategory.User, SynchronizationEventType.User_Edit,
              new[] { nameof(User.UserDepartmentStations), nameof(User.UserRoles), nameof(User.UserResourceRoles), nameof(User.UserResourceTypes) })
    {
        this.userSettingsProvider = userSettingsProvider;
    }

    protected override IQueryable<User> GetEntitiesQuery()
    {
        var query = base.GetEntitiesQuery();
        // Rebuilt on each call. EF Core turns Contains on this list into an IN filter in the
        // database query.
        List<Guid> standardAdminsIds = new()
        {
            UsersIds.AdministratorId,
            UsersIds.SynchronizationUserId,
            UsersIds.SiteAdministratorId,
            UsersIds.SynchronizationAdministratorId,
            UsersIds.HostedServiceExecutorId,
        };

        query = query.Where(u => !standardAdminsIds.Contains(u.Id));
        return query;
    }

    /// <summary>
    /// Fills the contract from the entity first, then overwrites the password and ArcGIS fields, so
    /// anything FillFromEntity set there can be replaced.
    /// </summary>
    protected override async Task<UserFormInputContract> GetAddContract(User entity)
    {
        UserFormInputContract addContract = new UserFormInputContract();
        addContract.FillFromEntity(entity);

        // Only the User and Viewer types are masked. Other types keep whatever FillFromEntity
        // copied into Password and PasswordDataForSynchronization.
        if (entity.TypeOfUser == TypeOfUserEnum.User || entity.TypeOfUser == TypeOfUserEnum.Viewer)
        {
            addContract.Password = "########";
            // Existing password data is masked in place. When it is null, a masked object is
            // created, so masked users always carry both the password and salt set to the mask.
            if (addContract.PasswordDataForSynchronization != null)
            {
                addContract.PasswordDataForSynchronization.Password = "########";
                addContract.PasswordDataForSynchronization.Salt = "########";
            }
            else
            {
                addContract.PasswordDataForSynchronization = new PasswordSynchronizationContract()
                {
                    Password = "########",
                    Salt = "########"
                };
            }
        }
        var arcgisAccount = await userSettingsProvider.GetValueAsync(entity.Id, d => d.ArcgisAccount);
        // The account and both its encrypted password and salt must be present to decrypt.
        // Otherwise the ArcGIS fields stay as FillFromEntity left them, and
        // IsArcgisPasswordChanged is not set here.
        if (arcgisAccount != null && !string.IsNullOrEmpty(arcgisAccount.Password) && !string.IsNullOrEmpty(arcgisAccount.PasswordSalt))
        {
            string decryptedArcgisPassword = RijndaelManagedEncryption.DecryptRijndael(arcgisAccount.Password, arcgisAccount.PasswordSalt);
            addContract.ArcgisPassword = decryptedArcgisPassword;
            addContract.ArcgisUserName = arcgisAccount.UserName;
            addContract.IsArcgisPasswordChanged = true;
        }
        return addContract;
    }


    protected override async Task<BaseSynchronizationEvent> PrepareEvent(User entity)
    {
        var addContract = await GetAddContract(entity);
        // Example: the administrator id gives an update contract stamped with DateModified and the
        // User_Edit type. Any other id gives a create contract stamped with DateCreated and the
        // base's EventTypeWhenCreate.
        object eventContract = entity.Id == UsersIds.AdministratorId
                ? new BaseSynchronizationUpdateContract<UserFormInputContract>(addContract, entity.DateModified)
                : new BaseSynchronizationCreateContract<UserFormInputContract>(addContract, entity.DateCreated);

        return new BaseSynchronizationEvent(
               entity.Id == UsersIds.AdministratorId
                ? SynchronizationEventType.User_Edit
                : EventTypeWhenCreate,
               EventCategory,
            eventContract,
               entity.Id,
               entity.SiteId);
    }
}
