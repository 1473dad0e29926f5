/*
 * Asynchronously supplies information about the logged-in user.
 */
using System.Threading.Tasks;

namespace Common.Logging
{
	public interface ILoggedUserInfoProvider
	{
		Task<LoggedUserInfo> GetLoggedUserInfo();
	}
}
