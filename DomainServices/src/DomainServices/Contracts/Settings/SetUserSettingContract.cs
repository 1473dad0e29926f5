/*
 * Generic wrapper carrying a new user setting value of type T.
 */
namespace DomainServices.Contracts.Settings;

public class SetUserSettingContract<T> {
	public T Value { get; set; }
}
