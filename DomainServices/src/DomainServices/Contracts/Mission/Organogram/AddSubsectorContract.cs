/*
 * Sub-item request for a subsector; adds no members to its base.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class AddSubsectorContract: AddSubItemContract
    {
    }
}
