/*
 * Lists user kinds that User.TypeOfUser stores as their integers, not as flags. Changing a number
 * would change what existing rows mean.
 */
namespace BraneMex.CXMobile.Services.CXDatabase.Enums
{
    public enum ETypeOfUser
    {
        Administrator = 1,
        BranemexApiUser = 5,
        MainUser = 6,
        User = 7,
        SystemMonitoring = 8,
        OnlyImportFromCommandx = 9,
        SiteAdministrator = 10,
        HostedServiceExecutor = 11,
        BranemexConfigurationUser = 12,
        LastLoginDateServiceExecutor = 13,
        SynchronizationUser = 14
    }
}
