/*
 * Marker attribute with no data; only its presence on a member matters.
 */
namespace Attributes
{
    public class MissionState : System.Attribute
    {
        public MissionState()
        {
        }
    }
}
