/*
 * Carries a user's session data together with a mission action event contract as one object; both
 * can be set through the constructor or afterwards.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;

namespace Contracts.Security
{
    public class UserSessionChangedContract
    {
        public UserSessionData SessionData { get; set; }
        public MissionAktionEventContract MissionAktionEventContract { get; set; }

        /// <summary>
        /// Leaves both properties null, so they must be filled through the setters before the
        /// object is used.
        /// </summary>
        public UserSessionChangedContract()
        {
        }

        public UserSessionChangedContract(UserSessionData sessionData, MissionAktionEventContract missionAktionEventContract)
        {
            MissionAktionEventContract = missionAktionEventContract;
            SessionData = sessionData;
        }
    }
}
