/*
 * Uses OpenMissionContract unchanged under its own name for re-selecting roles.
 */
using MiviZo.Infrastructure.UserSession.Contracts;

namespace DomainServices.Contracts.Missions
{
    public class ReselectRolesContract : OpenMissionContract
    {
    }
}
