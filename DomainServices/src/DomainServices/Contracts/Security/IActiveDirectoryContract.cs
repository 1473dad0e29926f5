/*
 * Requires a settable site and directory login pair on implementing contracts.
 */
namespace DomainServices.Contracts.Security;

public interface IActiveDirectoryContract
{
    string Site { get; set; }
    string ActiveDirectoryLogin { get; set; }
}
