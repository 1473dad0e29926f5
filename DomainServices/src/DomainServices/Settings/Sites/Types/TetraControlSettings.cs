/*
 * Adds a TetraAddress string to the members inherited from AgentSettings.
 */
using System;

namespace DomainServices.Settings.Sites.Types
{
    public class TetraControlSettings : AgentSettings
    {
        public String TetraAddress
        {
            get;
            set;
        }
        
    }
}
