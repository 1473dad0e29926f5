/*
 * Reports whether a configuration connection state is either server reached without a database or
 * an empty database already existing.
 */
namespace Common.Enums
{
    public static class ConnectionForConfigurationEnumHelper
    {
        public static bool ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(ConnectionForConfigurationEnum value)
        {
            return value == ConnectionForConfigurationEnum.ConnectedToServerNoDb ||
                           value == ConnectionForConfigurationEnum.EmptyDatabaseAlreadyExists;
        }
    }
}
