/*
 * Sub-item request for a substaging area; adds nothing to its base.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class AddSubstagingContract: AddSubItemContract
    {
    }
}
