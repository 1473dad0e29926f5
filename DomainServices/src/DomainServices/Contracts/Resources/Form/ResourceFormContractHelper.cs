/*
 * Declares the ResourceFormContractHelper class, which has no members.
 */
namespace DomainServices.Contracts.Resources.Form;
public class ResourceFormContractHelper
{
}
