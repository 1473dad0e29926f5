/*
 * Names the mission being rejected and the reason given for the rejection.
 */
namespace DomainServices.Contracts.Missions;

public class ElsMissionRejectContract
{
    public Guid MissionId { get; set; }
    public string RejectionReason { get; set; }
}
