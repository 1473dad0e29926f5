/*
 * Returns a resource search result in the four status lists with staff totals already rendered as
 * text. The constructor starts the lists empty; the staff strings stay null until set.
 */
namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceSearchListContract
{
    public List<GetResourceContract> AvailableResources { get; set; }
    
    public List<GetResourceContract> StagingResources { get; set; }
    
    public List<GetResourceContract> MissionResources { get; set; }
    
    public List<GetResourceContract> FinishedResources { get; set; }

    public string AvailableStaff { get; set; }

    public string MissionStaff { get; set; }

    public string StagingStaff { get; set; }

    public string FinishedStaff { get; set; }

    public GetResourceSearchListContract()
    {
        AvailableResources = [];
        StagingResources = [];
        MissionResources = [];
        FinishedResources = [];
    }
}
