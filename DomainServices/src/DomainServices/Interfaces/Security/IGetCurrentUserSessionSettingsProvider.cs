/*
 * Declares reading the current session settings: mission and role ids in nullable and required
 * forms, the UI language and optional report parameters.
 */
using System.Collections.Generic;

namespace DomainServices.Interfaces.Security;

public interface IGetCurrentUserSessionSettingsProvider
{
    Guid? GetCurrentMissionId();
    Guid? GetCurrentRoleId();
    Guid GetRequiredCurrentMissionId();
    Guid GetRequiredCurrentRoleId();
    string GetCurrentUiLanguage();
    Dictionary<string, string>? GetReportParameters();
}
