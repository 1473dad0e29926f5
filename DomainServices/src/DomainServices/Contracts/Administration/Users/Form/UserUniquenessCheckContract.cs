/*
 * Input for checking user uniqueness by initials or email, excluding one user id.
 */
namespace DomainServices.Contracts.Administration.Users.Form  
{  
  public class UserUniquenessCheckContract
  {  
    public string Initials { get; set; }

    public Guid? ExcludeId { get; set; }

    public string Email { get; set; }
  }  
}
