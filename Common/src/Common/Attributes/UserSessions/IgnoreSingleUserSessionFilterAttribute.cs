using System;

namespace Common.Attributes.UserSessions
{
    /// <summary>
    /// Atribút určuje, ktorá akcia bude ignorovana SingleUserSessionFilterom (filter preruší provedenie akcie, ak používateľ provádí akciu s vypršanou session
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class IgnoreSingleUserSessionFilterAttribute : Attribute
    {
        /// <summary>
        /// Marker for methods only; the SingleUserSessionFilter skips the action even when the
        /// user's session has expired.
        /// </summary>
        public IgnoreSingleUserSessionFilterAttribute()
        {
        }
    }
}
