/*
 * Dotted version strings for the current and base license format, plus minimum versions named for
 * agents, web and organization.
 */
namespace Licensing;

public class Consts
{
    public const string CurrentLicenseVersion = "1.6.0";
    public const string BaseLicenseVersion = "1.0.0";
    public const string MinimumVersionForBranemexAgents = "1.2.0";
    public const string MinimumVersionForWeb = "1.6.0";
    public const string MinimumVersionForOrganization = "1.1.0";
}
