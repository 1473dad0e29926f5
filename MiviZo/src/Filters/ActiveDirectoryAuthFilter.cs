/*
 * Admits a controller action only when the request has a Windows-authenticated identity, one
 * action argument implements IActiveDirectoryContract, and the parser accepts the Windows login
 * against that contract's login and site. Each failed check throws UnauthorizedOperationException
 * flagged as Active Directory auth, which ErrorHandlingMiddleware turns into a 401 carrying that
 * flag. The action runs only after all three checks pass.
 */
using System.Linq;
using System.Threading.Tasks;
using Common.Exceptions;
using Common.Extensions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security.ActiveDirectory;
using Microsoft.AspNetCore.Mvc.Filters;

namespace MiviZo.Filters
{
    public class ActiveDirectoryAuthFilter : IAsyncActionFilter
    {
        private readonly IActiveDirectoryLoginParser activeDirectoryLoginParser;

        public ActiveDirectoryAuthFilter(IActiveDirectoryLoginParser activeDirectoryLoginParser)
        {
            this.activeDirectoryLoginParser = activeDirectoryLoginParser;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            if (!context.HttpContext.User.Identity.IsWindowsIdentityAuthenticated())
            {
                throw new UnauthorizedOperationException { IsActiveDirectoryAuth = true };
            }

            // Picks the first bound argument whose runtime type implements the contract interface.
            // If several arguments qualify, the one listed first in ActionArguments is used.
            var activeDirectoryContract = context.ActionArguments
                .Where(x => typeof(IActiveDirectoryContract).IsAssignableFrom(x.Value.GetType()))
                .Select(x => x.Value as IActiveDirectoryContract)
                .FirstOrDefault();

            if (activeDirectoryContract is null)
            {
                throw new UnauthorizedOperationException { IsActiveDirectoryAuth = true };
            }

            var windowsIdentityLogin = context.HttpContext.User.Identity.GetWindowsIdentityName();

            // The identity name, the login claimed by the request and the site go to the parser
            // together. This call is only reached once an authenticated identity and a contract
            // argument are both present.
            if (!await this.activeDirectoryLoginParser.CheckIfParsedLoginIsValid(windowsIdentityLogin, activeDirectoryContract.ActiveDirectoryLogin, activeDirectoryContract.Site))
            {
                throw new UnauthorizedOperationException { IsActiveDirectoryAuth = true };
            }

            await next();
        }
    }
}
