/*
 * Generic wrapper returning one user setting value of type T.
 */
namespace DomainServices.Contracts.Settings;

public class GetUserSettingContract<T> {
	public T Value { get; set; }
}
