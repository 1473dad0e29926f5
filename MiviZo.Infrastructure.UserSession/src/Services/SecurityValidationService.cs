/*
 * Checks whether a caller's security context still matches the data it was issued from, either
 * against the user record in the database or against the stored session for the user. Both methods
 * return a result of two flags, read by callers as user-exists and user-valid, and stop at the
 * first mismatch. ValidateWithDatabase compares roles, department station and user type.
 * ValidateWithCurrentSession compares the same three against the session, relaxing roles and
 * station for session-override endpoints.
 */
using System.Diagnostics;
using System.Linq;
using Common.Enums.EntityEnums;
using Common.Extensions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.Security.Internal;
using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.Infrastructure.UserSession.Services
{
    public partial class SecurityValidationService : ISecurityValidationService
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IRepository<User> usersRepository;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISecurityRolesSubservice securityRolesSubservice;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IUserSessionProvider userSessionProvider;

        public SecurityValidationService(IRepository<User> usersRepository, ISecurityRolesSubservice securityRolesSubservice, IUserSessionProvider userSessionProvider)
        {
            this.usersRepository = usersRepository;
            this.securityRolesSubservice = securityRolesSubservice;
            this.userSessionProvider = userSessionProvider;
        }

        public async Task<SecurityValidationResultDto> ValidateWithDatabase(ISecurityContext securityContext)
        {
            // Types listed in SpecialUserTypes skip every check and are accepted without a
            // database read.
            if (IsSpecialUserType(securityContext))
            {
                return new SecurityValidationResultDto(true, true);
            }

            // The three user collections are requested with the user because the role and
            // department checks below read them.
            var user = await usersRepository.GetFirstOrDefaultAsync(
                a => a.Id == securityContext.UserId,
                new[] { nameof(User.UserDepartmentStations), nameof(User.UserResourceRoles), nameof(User.UserRoles) }
            );
            if (user is null)
            {
                return new SecurityValidationResultDto(false, false);
            }

            var validAvailableRoles = await securityRolesSubservice.GetAvailableRolesForUser(user, securityContext.DepartmentStationId, securityContext.ResourceId);
            // SequenceEqual is order-sensitive: context roles [A, B] against valid roles [B, A]
            // are rejected even though the sets match.
            if (!securityContext.AvailableRoles.SequenceEqual(validAvailableRoles))
            {
                return new SecurityValidationResultDto(true, false);
            }

            // Department stations are checked only when either side has one, and not for device
            // simulators or mission exercise player service users. Example: user stations {S1, S2}
            // with context S2 passes; with context S3 or with no station it is rejected.
            if ((securityContext.DepartmentStationId.HasValue || user.UserDepartmentStations.Any()) && !IsUserTypeWithoutStandardDepartmentChecking(securityContext))
            {
                if (user.UserDepartmentStations.Any() && !securityContext.DepartmentStationId.HasValue)
                {
                    return new SecurityValidationResultDto(true, false);
                }
                if (!user.UserDepartmentStations.Any() && securityContext.DepartmentStationId.HasValue)
                {
                    return new SecurityValidationResultDto(true, false);
                }
                // Reaching here means the context has a station and the user has at least one, so
                // .Value is always set.
                if (!user.UserDepartmentStations.Select(a => a.DepartmentStationId).Contains(securityContext.DepartmentStationId.Value))
                {
                    return new SecurityValidationResultDto(true, false);
                }
            }

            if (user.TypeOfUser != securityContext.TypeOfUser)
            {
                return new SecurityValidationResultDto(true, false);
            }

            return new SecurityValidationResultDto(true, true);
        }

        public async Task<SecurityValidationResultDto> ValidateWithCurrentSession(ISecurityContext securityContext, bool isSessionOverrideEndpoint)
        {
            // Only site contexts are compared with a stored session; every other context is
            // accepted as valid.
            if (securityContext is ISiteContext)
            {
                // Uses GetUserSessionDataContext rather than the shared-context getter used by the
                // access-token provider.
                await using var userSessionDataContext = await userSessionProvider.GetUserSessionDataContext(false);

                var siteSession = userSessionDataContext.GetSingle(securityContext.UserId);
                if (siteSession is null)
                {
                    return new SecurityValidationResultDto(false, false);
                }
                else if (!isSessionOverrideEndpoint && !securityContext.AvailableRoles.SequenceEqual(siteSession.AllowedRoleIds))
                {
                    return new SecurityValidationResultDto(true, false);
                }
                else if (!isSessionOverrideEndpoint && siteSession.DepartmentStationId != securityContext.DepartmentStationId)
                {
                    return new SecurityValidationResultDto(true, false);
                }
                else if (siteSession.UserType == securityContext.TypeOfUser)
                {
                    return new SecurityValidationResultDto(true, true);
                }
                else
                {
                    return new SecurityValidationResultDto(true, false);
                }
            }
            else
            {
                return new SecurityValidationResultDto(true, true);
            }
        }

        private static bool IsSpecialUserType(ISecurityContext securityContext) => SpecialUserTypes.Contains(securityContext.TypeOfUser);

        private static bool IsUserTypeWithoutStandardDepartmentChecking(ISecurityContext securityContext)
            => securityContext.TypeOfUser.Is(TypeOfUserEnum.DeviceSimulator) || securityContext.TypeOfUser.Is(TypeOfUserEnum.MissionExercisePlayerServiceUser);
    }
}
