/*
 * Wraps a session data context so that disposing the wrapper does nothing; every other call passes
 * through to the inner context, which keeps its recorded operations until its own owner disposes
 * it.
 */
using System.Diagnostics.CodeAnalysis;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace MiviZo.Infrastructure.UserSession.Services;

[ExcludeFromCodeCoverage]
internal class NonDisposableUserSessionDataContextDecorator : UserSessionDataContextDecorator
{
    public NonDisposableUserSessionDataContextDecorator(IUserSessionDataContext userSessionDataContext) : base(
        userSessionDataContext)
    {
    }
    
    public override ValueTask DisposeAsync()
    {
        return ValueTask.CompletedTask;
    }
}
