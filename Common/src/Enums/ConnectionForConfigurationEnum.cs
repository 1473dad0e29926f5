/*
 * Connection states for configuration, numbered implicitly from zero, so inserting a member shifts
 * every later value.
 */
namespace Common.Enums;

public enum ConnectionForConfigurationEnum
{
	Connected,
	PendingMigrationsExists,
	EmptyDatabaseAlreadyExists,
	DatabaseDoesNotMatchApplication,
	ApplicationOlderThanDatabaseOnServer,
	ConnectedToServerNoDb,
	NotConnected,
	NotConnectedWrongServer,
	NotSysadmin,
	NotConnectedFileNotExists,
	NotConnectedWrongServerNoLocalDb,
}
