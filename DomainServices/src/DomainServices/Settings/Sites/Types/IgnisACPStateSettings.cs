/*
 * AgentSettings plus an Offset number for the IgnisACP state.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class IgnisACPStateSettings : AgentSettings
    {
        public int Offset { get; set; }
    }
}
