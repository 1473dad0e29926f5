/*
 * Publishes user create, edit, delete, restore and state-update events. Every method takes a
 * timestamp and a site id. The single-user methods also take the user id, while delete and restore
 * take a ListIdsContract.
 */
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Users;

public interface IUserSynchronizationSubservice
{
    Task PublishCreateUserEvent(UserFormInputContract userFormInputContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishEditUserEvent(UserFormInputContract userFormInputContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteUserEvent(ListIdsContract deleteContract, DateTime dateModified, Guid siteId);
    Task PublishRestoreUsersEvent(ListIdsContract restoreContract, DateTime dateModified, Guid siteId);
    Task PublishUpdateUserStateEvent(UserFormInputContract editContract, Guid userId, DateTime userDateModified, Guid userSiteId);
}
