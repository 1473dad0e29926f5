/*
 * Wraps the rest of the request pipeline and turns exceptions thrown downstream into HTTP
 * responses, each known type with its own status and body. Validation errors give 422. License,
 * CUL, unauthorized and map-count failures give 401. Missing objects give 404, session errors 403,
 * and offline maps client errors and invalid operations 400. Everything else gives 500 with a
 * logged error id. Forbidden operations are handed to AuthorizationHelper. Most branches log the
 * exception with the request context, while not-found and forbidden cases log at info level.
 */
namespace MiviZo.Middlewares {
    using System;
    using System.IO;
    using System.Text;
    using System.Threading.Tasks;
    using System.Web;
    using MiviZo.Attributes.Authorization;
    using MiviZo.Filters;
    using MiviZo.OfflineMapsServer.Contracts.Responses;
    using MiviZo.OfflineMapsServer.Exceptions;
    using Common;
    using Common.Exceptions;
    using Common.Logging;
    using Common.Security;
    using DomainModel.Security;
    using DomainServices.Exceptions;
    using DomainServices.Interfaces.Administration;
    using DomainServices.Security.Sessions;
    using Framework.Exceptions;
    using Microsoft.AspNetCore.Http;

    public class ErrorHandlingMiddleware {
        private readonly RequestDelegate next;

        public ErrorHandlingMiddleware(RequestDelegate next) {
            this.next = next;
        }

        /// <summary>
        /// Catch clauses are tried in order, so a more specific exception must stay above any base
        /// type it derives from. The final Exception clause takes whatever the earlier clauses do
        /// not. The logger and userSessionManager are resolved for each request as InvokeAsync
        /// parameters rather than through the constructor.
        /// </summary>
        public async Task InvokeAsync(HttpContext context, ILogger logger, IUserSessionManager userSessionManager) {
            try {
                await this.next(context);
            }
            catch (ValidationErrorException ex) {
                context.Response.StatusCode = StatusCodes.Status422UnprocessableEntity;
                context.Response.ContentType = "application/json";

                string errorResponse = JsonHelper.ToJson(ex.Errors);

                // The body stream is replaced with a memory stream holding the serialized errors,
                // instead of being written to.
                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(errorResponse));
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (LicenseIsNotValidException ex) {
                // A license failure uses 401 with a ForbiddenResponseBody. Its error code,
                // LicenseIsNotValid, is what separates it from the other 401 responses.
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.ContentType = "text/plain; charset=UTF-8";
                string responseBody = JsonHelper.ToJson(new ForbiddenResponseBody {ErrorCode = "LicenseIsNotValid"});

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(responseBody));
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (ObjectManagementCulExceededException ex) {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.ContentType = "text/plain; charset=UTF-8";
                string responseBody = JsonHelper.ToJson(new ForbiddenResponseBody { ErrorCode = "ObjectManagementCulExceeded" });

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(responseBody));
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (UnauthorizedOperationException ex) {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.ContentType = "text/plain; charset=UTF-8";
                // Unlike the other 401 branches, this one copies ForceLogout and
                // IsActiveDirectoryAuth from the exception. This is how
                // ActiveDirectoryAuthFilter's flag reaches the client.
                byte[] responseBody = Encoding.UTF8.GetBytes(JsonHelper.ToJson(new UnauthorizedResponseBody {
                    ForceLogout = ex.ForceLogout,
                    IsActiveDirectoryAuth = ex.IsActiveDirectoryAuth
                }));

                context.Response.Body = new MemoryStream(responseBody);
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (MapCountExceededException exMapCount) {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.ContentType = "text/plain; charset=UTF-8";
                string responseBody = JsonHelper.ToJson(new ForbiddenResponseBody { ErrorCode = $"MapCountExceededException" });

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(responseBody));
                logger.Error(exMapCount, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (ForbiddenOperationException ex) {
                logger.Info($"Forbidden: {ex.GetType().Name} at {context.Request?.Method} {context.Request?.Path}{context.Request?.QueryString} - {ex.Message}");
                AuthorizationHelper.ReturnForbiddenResult(context, ex);
            }
            catch (ObjectNotFoundException ex) {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                context.Response.ContentType = "text/plain; charset=UTF-8";
                // The exception message itself becomes the plain-text body.
                byte[] responseBody = Encoding.UTF8.GetBytes(ex.Message);
                context.Response.Body = new MemoryStream(responseBody);
                logger.Info($"NotFound: {context.Request?.Method} {context.Request?.Path}{context.Request?.QueryString} - {ex.Message}");
            }
            catch (SessionException ex) {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
                context.Response.ContentType = "application/json";

                // The error code is the runtime type name, so each SessionException subclass is
                // reported under its own name.
                string responseBody = JsonHelper.ToJson(new ForbiddenResponseBody { ErrorCode = ex.GetType().Name });

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(responseBody));
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (OfflineMapsServerClientException ex) {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                context.Response.ContentType = "application/json";

                var resp = new OfflineMapsServerSimpleResponseContract(false, ex.Message);

                string responseBody = JsonHelper.ToJson(resp);

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(responseBody));
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (InvalidOperationException ex) {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                context.Response.ContentType = "application/json";

                CX5BadRequestObjectResult CX5BadRequestObjectResult = new CX5BadRequestObjectResult(ex.Message);

                string errorResponse = JsonHelper.ToJson(CX5BadRequestObjectResult);

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(errorResponse));
                logger.Error(ex, ExceptionHelper.GenerateHttpContextEntry(context));
            }
            catch (Exception ex) {
                // Logging comes first because the id it returns is sent back as ErrorID, tying the
                // 500 response to its log entry. The site id and assembly version also go into
                // that entry.
                string errorId = logger.ErrorWithId(ex, await this.GetSiteId(userSessionManager), EnvironmentHelper.AssemblyVersion);

                context.Response.StatusCode = StatusCodes.Status500InternalServerError;
                context.Response.ContentType = "application/json";

                ServerErrorResult serverErrorResult = new ServerErrorResult() { ErrorID = errorId };
                string errorResponse = JsonHelper.ToJson(serverErrorResult);

                context.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(errorResponse));
            }

        }
        /// <summary>
        /// No session, or any failure while reading it, yields null. This keeps the 500 branch from
        /// throwing a second exception from inside its catch block.
        /// </summary>
        private async Task<Guid?> GetSiteId(IUserSessionManager userSessionManager) {
            try {
                return await userSessionManager.GetCurrentUserSession() is { } session ? session.SiteId : null;
            }
            catch {
                return null;
            }
        }
    }
}
