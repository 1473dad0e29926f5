/*
 * Declares access to the current security context and impersonation from site-scoped claims, each
 * returning a disposable handle.
 */
using System;
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common.Security;

namespace DomainModel.Security;

public interface ISecurityContextProvider
{
    ISecurityContext Get();

    IDisposable Impersonate(ClaimsWithSiteIdContract claims);
    IDisposable Impersonate(ClaimsWithSiteIdContract claims, IDisposable instanceForDisposalWhenImpersonationEnds);
}
