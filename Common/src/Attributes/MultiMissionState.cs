/*
 * Marker attribute with no properties or arguments, so it carries only its presence.
 */
namespace Attributes
{
    public class MultiMissionState : System.Attribute
    {
        public MultiMissionState()
        {
        }
    }
}
