using System;

namespace Common.Attributes.UserSessions
{
    /// <summary>
    /// Atribút, ktorý vynúti modifikáciu session, aj keď by funkcionalita daného atribútu bola vypnutá (napr v prípade SignalR akcií)
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ForceSessionOverrideAttribute : Attribute
    {
        /// <summary>
        /// Marker for methods only; it forces the session to be modified even where session
        /// handling is turned off, such as for SignalR actions.
        /// </summary>
        public ForceSessionOverrideAttribute()
        {
        }
    }
}
