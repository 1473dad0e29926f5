/*
 * Classifies a receiver description as the role kind. External roles need only a role ID. For
 * other roles, departments count as in use when both a usage flag and the license's Departments
 * feature are true; a role then needs a department, and otherwise it must have none. The usage
 * flag comes from the current user session while a synchronization event is being handled, and
 * from site settings otherwise; the first site-settings read is cached on the instance. Async
 * providers are blocked on with GetAwaiter().GetResult(), since the match method returns a plain
 * bool.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using System;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class RoleReceiverMatcher : IMessageReceiverTypeMatcher
    {
        private readonly ISiteSettingsProvider siteSettingsProvider;
		private readonly ILicenseManager licenseManager;
		private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
		private readonly IUserSessionManager userSessionManager;

		/// <summary>
		/// Holds the site-setting value after the first call made outside synchronization. It then
		/// stays fixed for this instance's lifetime, so a later change to the setting is not seen
		/// by this instance.
		/// </summary>
		private bool? isDepartmentsUsageEnabled;

		public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.Role;

        public RoleReceiverMatcher(ISiteSettingsProvider siteSettingsProvider, ILicenseManager licenseManager, IMessageSynchronizationContextProvider messageSynchronizationContextProvider, IUserSessionManager userSessionManager)
        {
            this.siteSettingsProvider = siteSettingsProvider;
			this.licenseManager = licenseManager;
			this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
			this.userSessionManager = userSessionManager;
		}

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

			bool isDepartmentsUsageEnabled;
			// A null context counts as not handling a synchronization event.
			if (messageSynchronizationContextProvider.GetContext()?.IsHandlingSynchronizationEvent ?? false)
			{
				// During synchronization, departments count as in use exactly when the current
				// session has a department station.
				isDepartmentsUsageEnabled = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult().DepartmentStationId.HasValue;
			}
			else
			{
				this.isDepartmentsUsageEnabled ??= siteSettingsProvider
						.GetValueAsync<bool>(c => c.IsDepartmentsUsageEnabled)
						.GetAwaiter()
						.GetResult();
				isDepartmentsUsageEnabled = this.isDepartmentsUsageEnabled.Value;
			}
			// Unlike the cached site setting, the license is fetched again on every call.
			var departmentEnabled = this.licenseManager
				.GetLicense()
				.GetAwaiter()
				.GetResult()
				.Features
				.Departments;
			// Example: a non-external role, usage flag true, license feature false. The last
			// branch applies, so a set RoleId with a null DepartmentId matches, and a RoleId with
			// a department does not.
			return receiverTypeMatchingDto.IsExternalRole
					? receiverTypeMatchingDto.RoleId != null
					: isDepartmentsUsageEnabled && departmentEnabled
                    ? receiverTypeMatchingDto.RoleId != null && receiverTypeMatchingDto.DepartmentId != null
                    : receiverTypeMatchingDto.RoleId != null && receiverTypeMatchingDto.DepartmentId == null;
        }
    }
}
