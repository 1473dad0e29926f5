/*
 * Synchronization filter that allows a request only when the session has a synchronization role
 * other than Client. A session with no role is forbidden just like a Client session.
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
    public class IsNotSynchronizationClientAttribute : SynchronizationAuthorizationAttributeBase
    {
        protected override bool IsAllowed(UserSessionContract userSessionContract)
        {
            return userSessionContract.SynchronizationRole.HasValue &&
                   userSessionContract.SynchronizationRole.Value != SynchronizationRoleEnum.Client;
        }
    }
}
