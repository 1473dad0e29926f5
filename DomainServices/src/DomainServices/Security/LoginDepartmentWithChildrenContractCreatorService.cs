/*
 * Builds a LoginDepartmentWithChildrenContract from a LoginDepartmentContract through the generic
 * object creator interface.
 */
using DomainServices.Contracts.Security;
using Interfaces.CommonServices;


namespace DomainServices.Security
{
    public class LoginDepartmentWithChildrenContractCreatorService : IObjectCreatorService<LoginDepartmentContract, LoginDepartmentWithChildrenContract>
    {
        /// <summary>
        /// Copies only Id, Name and IsMain from the source. Nothing else on the new contract is
        /// filled in here.
        /// </summary>
        public LoginDepartmentWithChildrenContract Create(LoginDepartmentContract from)
        {
            return new LoginDepartmentWithChildrenContract
            {
                Id = from.Id,
                Name = from.Name,
                IsMain = from.IsMain
            };
        }
    }
}
