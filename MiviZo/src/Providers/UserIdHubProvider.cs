/*
 * Gives SignalR the connection's user id: the value of the first Name claim, or an empty string
 * when there is none.
 */
using System.Linq;
using System.Security.Claims;

using Microsoft.AspNetCore.SignalR;

namespace MiviZo.Providers
{
	public class UserIdHubProvider : IUserIdProvider
	{
		public string GetUserId(HubConnectionContext connection)
		{
			var nameClaim = connection.User.Claims.FirstOrDefault(a => a.Type == ClaimTypes.Name);
			if (nameClaim == null)
			{
				return "";
			}

			return connection.User.Claims.FirstOrDefault(a => a.Type == ClaimTypes.Name).Value;
		}
	}
}
