/*
 * Options for the Els cleaner, whose property initializers set the defaults: 12 hours, at most 10
 * entries, and 5000 ms, which is 5 seconds.
 */
namespace DomainServices.Settings.AppSettings.Types;

public class ElsCleanerSettings
{
	public bool BasedOnTimeEnabled { get; set; } = true;
	public int? DeleteAfterTimeInHours { get; set; } = 12;

	public bool DeleteNonOpenedElsMissionsEnabled { get; set; } = true;
	public int? MaxNumberOfEntriesThatCanBeDeleted { get; set; } = 10;

	public int? ElsMissionsLimit { get; set; } = 12;

	public int? ExecutionIntervalInMilliseconds { get; set; } = 5000;
}
