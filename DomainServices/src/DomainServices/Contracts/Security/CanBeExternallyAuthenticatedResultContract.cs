/*
 * Outcome of an external authentication check: a flag plus an optional user type and administrator
 * subtype.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security
{
	public class CanBeExternallyAuthenticatedResultContract
	{
		public bool CanBeAuthenticated { get; set; }
		public TypeOfUserEnum? Type { get; set; }
		public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
	}
}
