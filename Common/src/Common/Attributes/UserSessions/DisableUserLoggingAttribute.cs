using System;

namespace Common.Attributes.UserSessions
{
    /// <summary>
    /// Atribút, ktorý zakazuje zapisovanie session do tabuľky UserSession pre danú akciu. Používa sa napríklad v prípade, keď preb
    /// prebieha receive akcií SignalR spojenia.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DisableUserLoggingAttribute : Attribute
    {
        /// <summary>
        /// Marker for methods only; it stops the session from being written to the UserSession
        /// table for this action.
        /// </summary>
        public DisableUserLoggingAttribute()
        {
        }
    }
}
