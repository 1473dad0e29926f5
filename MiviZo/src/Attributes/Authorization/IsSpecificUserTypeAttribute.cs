/*
 * Base for user-type filters. Each subclass supplies its allowed user types, and the protected
 * helper loads the current session and sets UnauthorizedResult (401) unless the session matches an
 * entry. Unlike the right and license filters, it checks no authentication first and writes no
 * response body.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.Attributes.Authorization
{
    using Common.Extensions;
    using DomainServices.Security.Sessions;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Filters;
    using Microsoft.Extensions.DependencyInjection;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public abstract class IsSpecificUserTypeAttribute : Attribute, IAuthorizationFilter
    {
        public abstract void OnAuthorization(AuthorizationFilterContext context);

        /// <summary>
        /// Each entry is matched with Is, using the session's administrator subtype and the entry's
        /// optional subtype.
        /// </summary>
        protected void OnAuthorization(AuthorizationFilterContext context, List<UserTypeAttributeDto> attributeUserTypes)
        {
            var userSessionManager = context.HttpContext.RequestServices.GetService<IUserSessionManager>();
            var userSessionContract = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult();

            var userType = userSessionContract.UserType;

            // A session with no user type is rejected before any matching. An empty list rejects
            // everyone, since Any returns false.
            if (userType.HasValue == false ||
                attributeUserTypes.Any(x =>
                    userType.Value.Is(x.UserType, userSessionContract.AdministratorUserSubtype, x.AdministratorUserSubtypeEnum)) == false)
            {
                context.Result = new UnauthorizedResult();
            }
        }

        /// <summary>
        /// Pairs a user type with an optional administrator subtype. The subclasses shown leave the
        /// subtype null.
        /// </summary>
        protected class UserTypeAttributeDto
        {
            public TypeOfUserEnum UserType { get; private set; }
            public AdministratorUserSubtypeEnum? AdministratorUserSubtypeEnum { get; private set; }

            public UserTypeAttributeDto(TypeOfUserEnum userType, AdministratorUserSubtypeEnum? administratorUserSubtypeEnum = null)
            {
                UserType = userType;
                AdministratorUserSubtypeEnum = administratorUserSubtypeEnum;
            }
        }
    }
}
