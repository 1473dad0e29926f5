/*
 * Describes one role for a mission role list. The constructor starts CurrentUsersInRole empty, so
 * a new instance never has a null user list.
 */
namespace DomainServices.Contracts.Missions;

public class GetMissionRoleListContract
{
    public Guid Id { get; set; }
    /// <summary>
    /// The null! initializer only silences nullable analysis; Name stays null until it is assigned.
    /// </summary>
    public string Name { get; set; } = null!;
    public string? ShortDescription { get; set; }

    public bool IsRoleActiveForMission { get; set; }
    public bool IsAnyLoggedUserInSelectedMission { get; set; }
    public bool IsMultipleLoginRole { get; set; }
    public List<string> CurrentUsersInRole { get; set; }
    public bool IsMain { get; set; }

    public GetMissionRoleListContract()
    {
        CurrentUsersInRole = new();
    }
}
