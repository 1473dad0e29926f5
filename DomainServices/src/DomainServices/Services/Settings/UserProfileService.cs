/*
 * Serves the current user's own profile: reading it, editing it and changing the password. Each
 * operation starts from the user id in the current session and loads the User through the
 * repository. Profile edits update the user row and the ArcGIS account setting inside one
 * transaction scope. Password changes check the old password and store a new hash and salt. They
 * also publish an edit event for all user types but one, and can end the current session.
 */
using Common.Security;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Settings;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Settings;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Users;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Settings
{
    public class UserProfileService : IUserProfileService
    {
        private readonly IRepository<User> userRepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IUserSettingsProvider userSettingsProvider;
        private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
        private readonly IUserArcgisAccountSubservice arcgisAccountSubservice;
        private readonly IUserSynchronizationSubservice userSynchronizationSubservice;

        public UserProfileService(
            IUserSynchronizationSubservice userSynchronizationSubservice,
            IRepository<User> userRepository,
            IUserSessionManager userSessionManager,
            IUserSettingsProvider userSettingsProvider,
            IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
            IUserArcgisAccountSubservice arcgisAccountSubservice)
        {
            this.userSynchronizationSubservice = userSynchronizationSubservice;
            this.userRepository = userRepository;
            this.userSessionManager = userSessionManager;
            this.userSettingsProvider = userSettingsProvider;
            this.dataContextProvider = dataContextProvider;
            this.arcgisAccountSubservice = arcgisAccountSubservice;
        }

        public async Task<GetUserProfileContract> GetProfile()
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            var user = await userRepository.GetSingleByIdAsync(currentUserSession.UserId);
            var arcgisAccount = await userSettingsProvider.GetValueAsync(d => d.ArcgisAccount);
            return new GetUserProfileContract(user, arcgisAccount);
        }

        public async Task<OperationResultContract> EditProfile(EditUserProfileContract contract)
        {
            // The scope covers both the user update and the ArcGIS upsert. CommitAsync runs only
            // after both succeed; an exception skips it, while await using still disposes the
            // scope.
            await using var scope = dataContextProvider.CreateTransactionScope();
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            var oldUser = await userRepository.GetSingleByIdAsync(currentUserSession.UserId);
            var updatedUser = contract.FillUser(oldUser);
            await userRepository.UpdateAsync(updatedUser);
            await arcgisAccountSubservice.UpsertArcgisAccount(contract, currentUserSession.UserId);
            await scope.CommitAsync();

            return new OperationResultContract(true);
        }

        public async Task<OperationResultContract> ChangePassword(ChangePasswordContract contract)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            // The includes load the user's resource types, resource roles, roles and department
            // stations before the entity is copied into UserFormInputContract below.
            var user = await userRepository.GetMany(u => u.Id == currentUserSession.UserId)
                .Include(u => u.UserResourceTypes)
                .Include(u => u.UserResourceRoles)
                .Include(u => u.UserRoles)
                .Include(u => u.UserDepartmentStations)
                .FirstOrDefaultAsync();

            // A wrong old password and a user flagged CannotChangePassword both return a failure
            // with no message. This check runs before the equality check, so a request with a
            // wrong old password gets this generic failure even when its new password equals the
            // old one.
            if (
                !IsOldPasswordCorrect(contract.OldPassword, user.Password, user.Salt) ||
                user.CannotChangePassword
                )
            {
                return new OperationResultContract(false);
            }

            // string.Equals here is ordinal and case-sensitive, so changing "Secret1" to "secret1"
            // counts as a change. This failure carries a message key instead of text.
            if (contract.NewPassword.Equals(contract.OldPassword))
            {
                return new OperationResultContract(false, "UserProfile_ChangePassword_NewPasswordEqualsOldError");
            }

            // CreateUserHashAndSalt returns both a hash and a salt. The stored pair is replaced
            // together because validation needs matching values, and MustChangePassword is cleared
            // once the new password is set.
            var encryptedNewPassword = SecurityHelper.CreateUserHashAndSalt(contract.NewPassword);
            user.Password = encryptedNewPassword.PasswordHash;
            user.Salt = encryptedNewPassword.PasswordSalt;
            user.MustChangePassword = false;

            await userRepository.UpdateAsync(user);

            var editContract = new UserFormInputContract();
            editContract.FillFromEntity(user);

            // CrisisManagementSystemUser users get no event. Every other type publishes an edit
            // event with the contract, id, modification date and site. The event goes out after
            // the user update, outside any transaction scope.
            if (user.TypeOfUser != global::Common.Enums.EntityEnums.TypeOfUserEnum.CrisisManagementSystemUser)
            {
                await userSynchronizationSubservice.PublishEditUserEvent(editContract, user.Id, user.DateModified, user.SiteId);
            }

            // When AfterLogin is set, the current session is removed only after the new password
            // has been saved.
            if (contract.AfterLogin)
            {
                await userSessionManager.RemoveCurrentUserSession(true);
            }
            return new OperationResultContract(true);
        }

        /// <summary>
        /// Wraps the stored salt and hash in PasswordData and lets SecurityHelper check the
        /// supplied plain password against them.
        /// </summary>
        private bool IsOldPasswordCorrect(string oldPassword, string encryptedPassword, string salt)
        {
            var originalPasswordData = new PasswordData(salt, encryptedPassword);
            return SecurityHelper.ValidateCredential(originalPasswordData, oldPassword);
        }
    }
}
