/*
 * Holds a single count that is 5 on new instances.
 */
namespace DomainServices.Settings.AppSettings.Types;

public class MaxInvalidLoginAttemptsSettings
{
	public int MaxInvalidLoginAttempts { get; set; } = 5;
}
