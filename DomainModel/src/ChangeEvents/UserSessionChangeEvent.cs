/*
 * Change event for one user's session. The two-argument constructor also sets the inherited
 * ActionType, while the empty constructor leaves both values at their defaults.
 */
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
    public class UserSessionChangeEvent : ChangeEventBase
    {
        public Guid UserId { get; set; }

        public UserSessionChangeEvent()
        {
        }

        public UserSessionChangeEvent(ActionTypeEnum actionType, Guid userId)
        {
            UserId = userId;
            ActionType = actionType;
        }
    }
}
