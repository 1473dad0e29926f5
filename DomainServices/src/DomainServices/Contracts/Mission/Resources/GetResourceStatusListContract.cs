/*
 * Pairs a flat list of resources, started empty, with one staff total.
 */
namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceStatusListContract
{
    public List<GetResourceContract> Resources { get; set; }
    
    public ResourceStaffContract Staff { get; set; }

    public GetResourceStatusListContract()
    {
        Resources = new List<GetResourceContract>();
    }
}
