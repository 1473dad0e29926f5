/*
 * Four flags that choose which kinds of active users a listing shows.
 */
namespace DomainServices.Contracts.Administration.ActiveUsers;

public class ActiveUsersFilterContract
{
    public bool DisplayAll { get; set; }

    public bool DisplayUsers { get; set; }

    public bool DisplayAdministrators { get; set; }

    public bool DisplaySystemUsers { get; set; }
}
