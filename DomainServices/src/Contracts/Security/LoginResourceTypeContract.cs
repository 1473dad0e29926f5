/*
 * Resource type entry for login data; adds nothing to the base contract.
 */
using DomainServices.Contracts.Common;

namespace Contracts.Security;

public class LoginResourceTypeContract : BaseEntityContract
{

}
