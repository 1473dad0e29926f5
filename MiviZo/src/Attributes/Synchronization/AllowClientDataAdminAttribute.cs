/*
 * Synchronization filter that admits sessions whose synchronization role is set and is not Client.
 * It also admits Client sessions whose user type counts as data administrator or main
 * administrator under the session's administrator subtype. A session with no role is refused.
 */
namespace MiviZo.Attributes.Synchronization
{
    using DomainServices.Contracts.Security;
    using Common.Enums.EntityEnums;
    using Common.Extensions;
    using DomainServices.Security.Sessions;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Filters;
    using Microsoft.Extensions.DependencyInjection;
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AllowClientDataAdminAttribute : SynchronizationAuthorizationAttributeBase
    {
        protected override bool IsAllowed(UserSessionContract userSessionContract)
        {
            // With a null role the nullable equality is false, so isDA is false and only the
            // second clause could admit the session.
            bool isDA = userSessionContract.SynchronizationRole == SynchronizationRoleEnum.Client &&
                        userSessionContract.UserType.HasValue &&
                        (userSessionContract.UserType.Value.IsDataAdministrator(userSessionContract.AdministratorUserSubtype) ||
                         userSessionContract.UserType.Value.IsMainAdministrator(userSessionContract.AdministratorUserSubtype));

            bool isAllowed = (userSessionContract.SynchronizationRole.HasValue &&
                              userSessionContract.SynchronizationRole.Value != SynchronizationRoleEnum.Client)
                             || isDA;

            return isAllowed;
        }
    }
}
