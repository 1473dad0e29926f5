/*
 * Declares an empty class with a parameterless constructor and no state.
 */
using DomainModel.Security;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services;

public class UserSessionManagerSync
{
    public UserSessionManagerSync()
    {}
}
