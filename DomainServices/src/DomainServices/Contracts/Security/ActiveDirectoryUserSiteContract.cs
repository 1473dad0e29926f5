/*
 * User-site contract that adds an Active Directory login name.
 */
using System.Text.Json.Serialization;

namespace DomainServices.Contracts.Security;

public class ActiveDirectoryUserSiteContract : UserSiteContract, IActiveDirectoryContract
{
	public string ActiveDirectoryLogin { get; set; }

	#region IActiveDirectoryContract Implementation

	/// <summary>
	/// Hidden from JSON; it reads and writes the inherited Site property.
	/// </summary>
	[JsonIgnore]
	string IActiveDirectoryContract.Site
	{
		get => Site;
		set => Site = value;
	}

	#endregion
}
