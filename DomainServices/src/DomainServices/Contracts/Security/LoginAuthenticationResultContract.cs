using Common.Enums.EntityEnums;
using DomainServices.Contracts.Security.Licenses;

namespace DomainServices.Contracts.Security
{
	/// <summary>
	/// What a successful login yields: the user type, an optional station and resource, and the
	/// license.
	/// </summary>
	public class LoginAuthenticationResultContract
	{
		public TypeOfUserEnum? TypeOfUser { get; set; }
		public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
		/// <summary>
		/// Идикатор пожарного депо, если присутствует и он имеет значения
		/// </summary>
		public Guid? DepartmentStationId { get; set; }
		/// <summary>
		/// Идентификатор ресурса
		/// </summary>
		public Guid? ResourceId { get; set; }
		/// <summary>
		/// Лицензии
		/// </summary>
		public LicenseBasicContract License { get; set; }
	}
}
